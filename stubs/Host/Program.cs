// Host example: stands in for the application's host shell. It opens the MDI main window,
// registers it with MdiContainer, loads <Module>.dll from its own folder and calls its
// LoadForm.Load with the biz type and parameter from the command line; a navigation function
// that a module runs opens its module the same way:
//   Host.exe <Module> [bizType] [param]
//   Host.exe --model <Module>      (the model runtime's entry, Load(ModelInfo))
// The connection and the client settings come from Host.exe.config.
using System;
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
            Application.EnableVisualStyles();
            Application.Run(CreateMainWindow(args));
        }

        /// <summary>The MDI main window; once shown it opens the module named in args.</summary>
        public static Form CreateMainWindow(string[] args)
        {
            Form main = new Form { IsMdiContainer = true, Text = "AlvaVia", Bounds = Screen.PrimaryScreen.WorkingArea };
            MdiContainer.MdiParent = main;
            AlvaVia.Windows.Startup.ucNavigation.s_Instance = new AlvaVia.Windows.Startup.ucNavigation(LoadModule);
            main.Shown += delegate
            {
                if (args.Length > 1 && args[0] == "--model")
                {
                    LoadModel(args[1]);
                }
                else if (args.Length > 0)
                {
                    LoadModule(args[0], args.Length > 1 ? args[1] : "", args.Length > 2 ? args[2] : "");
                }
            };
            return main;
        }

        public static void LoadModule(string module, string bizType, string param)
        {
            ((ILoadForm)CreateLoadForm(module, typeof(ILoadForm))).Load(1, 0, 2, bizType, param);
        }

        public static void LoadModel(string module)
        {
            ((AlvaVia.Windows.Model.CoreRuntime.ILoadForm)CreateLoadForm(module, typeof(AlvaVia.Windows.Model.CoreRuntime.ILoadForm)))
                .Load(new AlvaVia.Windows.Model.CoreRuntime.ModelInfo());
        }

        private static object CreateLoadForm(string module, Type entry)
        {
            Assembly assembly = Assembly.Load(module);
            return Activator.CreateInstance(assembly.GetTypes().First(t => t.Name == "LoadForm" && entry.IsAssignableFrom(t)));
        }
    }
}
