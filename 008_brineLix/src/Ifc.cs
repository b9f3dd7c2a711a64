/*
 * Converts the component's active model file by running the external Net2Ifc.exe from the tools
 * folder under csiTaskManager.EdsDIR. getExportOptions gives the option labels of the network
 * mode, getFlags turns the chosen labels into a bit mask against them, and quoteArgument wraps
 * each path as a single command-line argument. export builds the command line, runs the converter
 * without a window and turns a nonzero exit code into an exception carrying its error stream.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;
using selbeZa;

namespace brineLix
{
    public class Ifc
    {
        public static string[] getExportMode(csiComponent component)
        {
            return new string[] { "Rete" };
        }

        public static string[] getExportOptions(csiComponent component, int mode)
        {
            // mode Rete
            if (mode == 1)
            {
                // A substring test on the extension, so both ".acq" and ".fgn" match; other
                // extensions and modes other than 1 give null.
                if (component.getModelExt().Contains("acq"))
                    return new string[] { "Condotte", "Pozzetti", "Risultati calcolo", "Articoli prezzi" };
                else if (component.getModelExt().Contains("fgn"))
                    return new string[] { "Collettori di scarico", "Pozzetti", "Risultati calcolo", "Articoli prezzi" };
            }
            return null;
        }

        private static int getFlags(string[] options, string[] optionsList)
        {
            int flag = 0;
            if (options == null)
                return 0;

            for (int i = 1; i <= options.Length; i++)
            {
                int o = ExtStrings.indexOf(options[i - 1], optionsList);
                // A label at position o above zero adds 2^(o-1): "Pozzetti" and "Risultati
                // calcolo" at positions 2 and 3 give 2 + 4 = 6. Unknown labels add nothing; a
                // repeated label is added again.
                if (o > 0)
                    flag += (int)Math.Pow(2d, o - 1);
            }
            return flag;
        }

        // Racchiude un argomento tra virgolette con l'escape di virgolette e barre finali
        private static string quoteArgument(string value)
        {
            StringBuilder sb = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char ch in value ?? "")
            {
                // Backslashes are held back until the next character is known: before a quote each
                // is doubled and one more escapes the quote; before anything else they are written
                // unchanged.
                if (ch == '\\')
                {
                    backslashes++;
                    continue;
                }
                sb.Append('\\', ch == '"' ? backslashes * 2 + 1 : backslashes);
                backslashes = 0;
                sb.Append(ch);
            }
            // Trailing backslashes are doubled so they cannot escape the closing quote, turning
            // C:\dir\ into "C:\dir\\".
            sb.Append('\\', backslashes * 2);
            sb.Append('"');
            return sb.ToString();
        }

        public static void export(csiComponent component, string filenameOut, string[] options)
        {
            // Percorso del convertitore
            string converterPath = Path.Combine(csiTaskManager.EdsDIR, "tools", "Net2Ifc.exe");
            if (!File.Exists(converterPath))
            {
                throw new Exception("Impossibile trovare il convertitore");
            }

            // Flags
            int flags = 0;
            if (options != null)
                flags = getFlags(options, getExportOptions(component, 1));
            using (Process process = new Process())
            {
                process.StartInfo.FileName = converterPath;
                process.StartInfo.Arguments = quoteArgument(csiTaskManager.EdsDIR);
                process.StartInfo.Arguments += csiTaskManager.isEI() ? " EI " : " SS ";
                process.StartInfo.Arguments += " " + quoteArgument(component.getActiveFileName(0));
                process.StartInfo.Arguments += " " + quoteArgument(filenameOut);
                // Aggiungi parametri (flags)
                if (flags > 0)
                    process.StartInfo.Arguments += " " + flags.ToString();

                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true; // Non mostrare nuovamente la console del programma
                process.StartInfo.RedirectStandardOutput = true; // Legge l'output di Net2Ifc
                process.StartInfo.RedirectStandardError = true;
                process.StartInfo.WorkingDirectory = Path.GetDirectoryName(converterPath);

                process.Start();

                // Standard error is drained in the background while standard output is read to the
                // end, so a converter blocked on a full error pipe cannot stall this read.
                var errorTask = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                string error = errorTask.Result;

                process.WaitForExit();

                int exitCode = process.ExitCode;

                if (exitCode != 0)
                {
                    // Il processo ha segnalato un errore
                    throw new Exception($"Errore in Net2Ifc.exe (codice {exitCode}): {error}");
                }

                // (Facoltativo) Gestisci l'output di Net2Ifc
                if (!string.IsNullOrEmpty(output))
                {
                    Console.WriteLine("Output Net2Ifc: " + output);
                }
            }
        }
    }
}
