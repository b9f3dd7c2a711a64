using System;
using System.Collections.Generic;
using System.IO;
using selbeZa;
using Xunit;

namespace tests
{
    /// <summary>The model folders, objects, typologies, command runs and engine tolerance the tests build and check their models with.</summary>
    static class ModelSetup
    {
        /// <summary>A fresh model folder with its temp/ beside it.</summary>
        public static string cartella()
        {
            string d = Path.Combine(Path.GetTempPath(), "modello_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(d, "temp"));
            return d;
        }

        /// <summary>A model of the object types named as application.xml names them.</summary>
        public static csiComponent modello(params string[] tipi)
        {
            csiComponent c = new csiComponent("");
            foreach (string t in tipi) c.registerObject(t, false);
            return c;
        }

        /// <summary>An object of the type, filled and added to the model.</summary>
        public static T nuovo<T>(csiComponent c, Action<T> fill) where T : csiObject
        {
            T o = (T)Activator.CreateInstance(typeof(T), c);
            o.createDataRow();
            fill(o);
            c.addNewObject(o);
            return o;
        }

        public static T aggiungi<T>(csiComponent c, T o) where T : csiObject
        {
            o.createDataRow();
            o.setDefault();
            c.addNewObject(o);
            return o;
        }

        public static csiTipologia tipologia(csiComponent c, string nome, string forma, double B, double H, string coeff, double k)
        {
            csiTipologia t = new csiTipologia(c) { Nome = nome };
            t.setVar("Forma2D", forma);
            t.setVar("Lunghezza", B);
            t.setVar("Altezza", H);
            t.setVar(coeff, k);
            c.addNewObject(t);
            return t;
        }

        /// <summary>Runs the object's command of that title as the program does: by its action number.</summary>
        public static bool comando(csiObject o, string title)
        {
            return o.ExecuteAction(null, o.getCommands()[title].cmd, 0, 0, "");
        }

        /// <summary>As <see cref="comando"/>, the command having to succeed.</summary>
        public static void esegui(csiObject o, string title)
        {
            Assert.True(comando(o, title));
        }

        /// <summary>
        /// The program's command manager as the models need it: "yes" to every question, and the calculation
        /// processes it is handed run straight away.
        /// </summary>
        public static Dictionary<string, string> run(csiActionCommand ac)
        {
            if (ac.cmd == csiActionCommand.cmd_CALCULATE_PROCESS)
            {
                if (ac.ep2I != null) ac.ep2I(ac.param1);
                if (ac.ep2OI != null) ac.ep2OI(ac.csiObj, ac.param1);
            }
            return new Dictionary<string, string> { { "Query", "1" } };
        }

        /// <summary>Equal within the calculation engines' precision (0.1%).</summary>
        public static void vicino(double expected, double actual)
        {
            Assert.True(Math.Abs(expected - actual) <= 1e-3 * Math.Abs(expected), expected + " <> " + actual);
        }

        /// <summary>The model runs under the program's application and its processes are run by <see cref="run"/>.</summary>
        public static void eseguiProcessi(csiComponent c)
        {
            c.app = csiTaskManager.app;
            c.handleCommand = run;
        }
    }
}
