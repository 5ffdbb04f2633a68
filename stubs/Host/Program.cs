// Host example: stands in for the application's host shell. It opens the MDI main window,
// registers it with MdiContainer, loads <Module>.dll from its own folder and calls its
// LoadForm.Load with the biz type and parameter from the command line:
//   Host.exe <Module> [bizType] [param]
// The connection and the client settings come from Host.exe.config.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.Run(CreateMainWindow(args));
        }

        /// <summary>The MDI main window; once shown it opens the module named in args.</summary>
        public static Form CreateMainWindow(string[] args)
        {
            Form main = new Form { IsMdiContainer = true, Text = "AlvaVia", Bounds = Screen.PrimaryScreen.WorkingArea };
            MdiContainer.MdiParent = main;
            main.Shown += delegate
            {
                if (args.Length > 0)
                {
                    LoadModule(args[0], args.Length > 1 ? args[1] : "", args.Length > 2 ? args[2] : "");
                }
            };
            return main;
        }

        public static void LoadModule(string module, string bizType, string param)
        {
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module + ".dll"));
            Type type = assembly.GetTypes().First(t => t.Name == "LoadForm" && typeof(ILoadForm).IsAssignableFrom(t));
            ((ILoadForm)Activator.CreateInstance(type)).Load(1, 0, 2, bizType, param);
        }
    }
}
