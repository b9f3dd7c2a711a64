using selbeZa;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace melnoMex
{
	/// <summary>
	/// A window that runs a model's long job on a worker thread when it opens, and shows the job's
	/// progress (the component's executeProcess or printProcess, 0-100) until it ends.
	/// </summary>
	public abstract class frmRunProcess : Form
	{
		public csiComponent component;
		protected ProgressBar progress;
		protected ListBox messages;
		System.Windows.Forms.Timer timer;
		volatile bool bDone;
		Exception error;

		protected frmRunProcess()
		{
			this.Size = new System.Drawing.Size(420, 140);
			progress = new ProgressBar();
			progress.Dock = DockStyle.Top;
			progress.Maximum = 100;
			messages = new ListBox();
			messages.Dock = DockStyle.Fill;
			this.Controls.Add(messages);
			this.Controls.Add(progress);
			timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += new EventHandler(timer_Tick);
			this.Shown += new EventHandler(frmRunProcess_Shown);
		}

		/// <summary>The job; runs on the worker thread.</summary>
		protected abstract void run();

		/// <summary>Runs on the window's thread once the job has ended.</summary>
		protected virtual void done() { Close(); }

		protected virtual int getProgress() { return component == null ? 0 : component.executeProcess; }

		void frmRunProcess_Shown(object sender, EventArgs e)
		{
			Thread t = new Thread(new ThreadStart(work));
			t.IsBackground = true;
			timer.Start();
			t.Start();
		}

		void work()
		{
			try { run(); }
			catch (Exception ex) { error = ex; }
			bDone = true;
		}

		void timer_Tick(object sender, EventArgs e)
		{
			progress.Value = Math.Max(0, Math.Min(100, getProgress()));
			if (!bDone) return;
			timer.Stop();
			progress.Value = 100;
			if (error != null)
			{
				MessageBox.Show(error.Message, "Impossibile completare l'elaborazione");
				Close();
			}
			else done();
		}
	}

	/// <summary>Runs one of the model's executeProcess delegates, chosen by mode.</summary>
	public class frmExecuteProcess : frmRunProcess
	{
		public const int ModeI = 1;
		public const int ModeS = 2;
		public const int ModeSS = 3;
		public const int ModeIS = 4;
		public const int ModeSI = 5;
		public const int ModeLoadDoc = 6;

		public int mode = 0;
		public executeProcessDelegate ep;
		public executeProcessDelegateI epI;
		public executeProcessDelegateS epS;
		public executeProcessDelegateSS epSS;
		public executeProcessDelegateIS epIS;
		public executeProcessDelegateSI epSI;
		public loadProcessDelegate lp;
		public int paramI;
		public string paramS;
		public string paramSS;
		public object paramO;
		public object sender;

		protected override void run()
		{
			switch (mode)
			{
				case ModeI: if (epI != null) epI(paramI); break;
				case ModeS: if (epS != null) epS(paramS); break;
				case ModeSS: if (epSS != null) epSS(paramS, paramSS); break;
				case ModeIS: if (epIS != null) epIS(paramI, paramS); break;
				case ModeSI: if (epSI != null) epSI(paramS, paramI); break;
				case ModeLoadDoc: if (lp != null) lp(paramO); break;
				default: if (ep != null) ep(); break;
			}
		}
	}

	/// <summary>
	/// Runs one of the model's calculations (fCalc, fCalcOI, fCalcS or fCalcR, the one that is set)
	/// and lists the messages it returns; with none the window closes.
	/// </summary>
	public class frmCalculate : frmRunProcess
	{
		public executeProcess2DelegateI fCalc;
		public executeProcess2DelegateOI fCalcOI;
		public executeProcess2DelegateS fCalcS;
		public executeProcess2DelegateRefresh fCalcR;
		public int parameterI;
		public string parameters = "";
		public csiObject csiObj;
		public string objLink = "";
		public IEdsCADView cadView;
		List<csiObjectMsgLink> result;

		public frmCalculate()
		{
			this.Size = new System.Drawing.Size(500, 300);
		}

		public string Title
		{
			get { return this.Text; }
			set { this.Text = value; }
		}

		protected override void run()
		{
			if (fCalc != null) result = fCalc(parameterI);
			else if (fCalcOI != null) result = fCalcOI(csiObj, parameterI);
			else if (fCalcS != null) result = fCalcS(parameters);
			else if (fCalcR != null) result = fCalcR(objLink, cadView);
		}

		protected override void done()
		{
			if (result == null || result.Count == 0) { Close(); return; }
			foreach (csiObjectMsgLink m in result) messages.Items.Add(m);
		}
	}

	/// <summary>
	/// Writes a document with the model's print delegate from the template, then opens the file it
	/// produced.
	/// </summary>
	public class frmPrintProcess : frmRunProcess
	{
		public string template = "";
		public csiPrintDocument.printDocDelegate pd;
		public int mode;
		string filename;

		protected override int getProgress() { return component == null ? 0 : component.printProcess; }

		protected override void run()
		{
			if (pd != null) filename = pd(template, mode);
		}

		protected override void done()
		{
			Close();
			if (!string.IsNullOrEmpty(filename) && File.Exists(filename))
				csiActionCommand.ShellCommand(component, this, filename, "", false);
		}
	}
}
