/*
 * Tests how the Epdm bridge loads modules: opening a module by ID, the registration window, a
 * missing parameter, a refused login and a missing Epdm folder. The constructor closes open forms
 * and resets LoadForm's static fields through reflection. It then copies the Epdm files into a
 * folder under the startup path, which Dispose deletes again. Settings are changed while the tests
 * run by rewriting the running .config file and clearing the cached configuration, so each change
 * reaches EcaConfig.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>The bridge keeps its state in statics; each test starts from an unloaded bridge.</summary>
    public class EpdmTests : IDisposable
    {
        static string Folder { get { return Path.Combine(Application.StartupPath, "Epdm"); } }

        public EpdmTests()
        {
            Ui.CloseAll();
            // The field names must match LoadForm's private statics: if a field is renamed,
            // GetField returns null and SetValue throws NullReferenceException.
            foreach (string field in new[] { "s_OutBridge", "s_OutBridgeType" })
                typeof(Epdm.LoadForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            typeof(Epdm.LoadForm).GetField("s_EpdmInited", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            Directory.CreateDirectory(Folder);
            // Overwrite is true so that a copy left behind by an earlier run does not make
            // File.Copy throw.
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Epdm")))
                File.Copy(file, Path.Combine(Folder, Path.GetFileName(file)), true);
        }

        public void Dispose()
        {
            // Directory.Delete throws when the folder is missing, which is why NoEpdmFolder_SaysSo
            // creates it again before returning.
            Directory.Delete(Folder, true);
        }

        static object Bridge { get { return typeof(Epdm.LoadForm).GetField("s_OutBridge", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); } }

        static void Load(string param) { Ui.Post(() => Host.Program.LoadModule("Epdm", "", param)); }

        static Form Window(string title) { return Ui.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == title && f.Visible)); }

        [Fact]
        public void FirstCallLogsInAndOpensTheModule_NextCallReusesTheBridge()
        {
            Form other = Ui.Open("WorkingDayLib");
            Load("M01");
            // The first module window must open as an MDI child.
            Assert.NotNull(Ui.Run(() => Window("M01").MdiParent));
            // The form opened before loading is expected to be closed and disposed.
            Ui.Until(() => other.IsDisposed);
            object bridge = Bridge;
            // Logged in once: another user set later does not log in again.
            Setting("EpdmUserName", "Other");
            try
            {
                Load("M02");
                Window("M02");
                Load("ShowRegisterInfo");
                Form register = Window("Epdm注册信息");
                // The registration window still names the first user, showing that no second login
                // happened after the setting changed.
                Assert.Equal("已注册用户：Admin", Ui.Run(() => register.Controls[0].Text));
                Ui.Run(() => register.Close());
            }
            finally
            {
                // Restored in finally so that later tests log in with the usual user even when an
                // assertion above fails.
                Setting("EpdmUserName", "Admin");
            }
            Assert.Same(bridge, Bridge);
        }

        [Fact]
        public void RegisterInfoParameter_ShowsTheRegistrationWindow()
        {
            Load("ShowRegisterInfo");
            Ui.Run(() => Window("Epdm注册信息").Close());
        }

        [Fact]
        public void NoParameter_AsksForTheModuleId()
        {
            Load("");
            Assert.Equal("请设置Epdm模块ID！", Ui.Answer());
        }

        /// <summary>Rewrites the setting in the test's .config and has the configuration read again.</summary>
        static void Setting(string key, string value)
        {
            Ui.Until(() => { Rewrite(key, value); return AlvaVia.Common.EcaConfig.GetClientValue(key) == value; });
        }

        static void Rewrite(string key, string value)
        {
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(file);
            ((System.Xml.XmlElement)doc.SelectSingleNode("//appSettings/add[@key='" + key + "']")).SetAttribute("value", value);
            doc.Save(file);
            // Both reflected field names must exist, or GetField returns null and the next call
            // throws.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            system.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(system, null);
        }

        [Fact]
        public void RefusedLogin_ShowsTheReasonAndTheNextCallTriesAgain()
        {
            // The current connection string is kept so the finally block can put it back.
            string conn = ConfigurationManager.AppSettings["EpdmConnString"];
            Setting("EpdmConnString", "");
            try
            {
                Load("M01");
                Assert.Equal("初始化Epdm失败！没有设置Epdm连接串。", Ui.Answer());
            }
            finally
            {
                Setting("EpdmConnString", conn);
            }
            // With the connection string restored, the same call now opens the module, so the
            // failed attempt did not leave the bridge unusable.
            Load("M01");
            Window("M01");
        }

        [Fact]
        public void NoEpdmFolder_SaysSo()
        {
            Directory.Delete(Folder, true);
            Load("M01");
            Assert.Equal("系统目录下不存在Epdm！", Ui.Answer());
            Directory.CreateDirectory(Folder);
        }
    }
}
