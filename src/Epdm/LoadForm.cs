/*
 * Loads the external epdm.exe assembly from an "Epdm" folder under the application startup path
 * and creates its "Epdm.OutBridge" object by reflection. It then logs in once through the bridge,
 * using client configuration values, and finally calls a bridge method chosen by strParam. The
 * static fields keep the bridge and the login result, so later calls skip whichever of those steps
 * has already succeeded. Any exception on the way is written to the exception log and shown as a
 * message instead of being rethrown.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using AlvaVia.Common;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Framework;



namespace Epdm
{
    public class LoadForm : ILoadForm
    {
        /// <summary>
        /// Bridge instance created by reflection; while it is null, each call retries loading the
        /// assembly.
        /// </summary>
        static object s_OutBridge;
        /// <summary>
        /// Type of the bridge, used to look up its methods by name.
        /// </summary>
        static Type s_OutBridgeType;
        /// <summary>
        /// Set only after InitUserLogin returns true, so a failed login is retried on the next
        /// call.
        /// </summary>
        static bool s_EpdmInited;

        #region ILoadForm 成员

        public void Load(int HasMDIForm, int ShowModel, int WindowState, string strBizType, string strParam)
        {
            try
            {
                #region 初始化Epdm客户端bridge.OutBridge
                if (s_OutBridge == null)
                {
                    string epdmDir = Path.Combine(Application.StartupPath, "Epdm");
                    if (!Directory.Exists(epdmDir))
                    {
                        SystemInfo.ShowMessageInfo("系统目录下不存在Epdm！");
                        return;
                    }
                    // Adds the Epdm folder to the domain's private probing path so assemblies
                    // referenced by epdm.exe can be resolved from there.
                    AppDomain.CurrentDomain.AppendPrivatePath(epdmDir);

                    Assembly epdmExeAssembly = Assembly.LoadFile(Path.Combine(epdmDir, "epdm.exe"));
                    string outBridgeTypeName = "Epdm.OutBridge";
                    // GetType returns null for a missing type; the later GetMethod call then
                    // throws and lands in the catch block.
                    s_OutBridgeType = epdmExeAssembly.GetType(outBridgeTypeName);
                    s_OutBridge = epdmExeAssembly.CreateInstance(outBridgeTypeName);
                }
                #endregion

                #region 初始化Epdm
                if (!s_EpdmInited)
                {
                    string message = string.Empty;
                    string dataType = EcaConfig.GetClientValue("EpdmDataType");
                    string connString = EcaConfig.GetClientValue("EpdmConnString");  //must
                    string userName = EcaConfig.GetClientValue("EpdmUserName");
                    string userPwd = EcaConfig.GetClientValue("EpdmUserPwd");

                    // Missing settings fall back to data type "2", user "Admin" and an empty
                    // password; the connection string has no fallback.
                    dataType = string.IsNullOrEmpty(dataType) ? "2" : dataType;
                    userName = string.IsNullOrEmpty(userName) ? "Admin" : userName;
                    userPwd = string.IsNullOrEmpty(userPwd) ? string.Empty : userPwd;

                    MethodInfo initUserLoginMethod = s_OutBridgeType.GetMethod("InitUserLogin");
                    object[] initUserLoginMethodParams = new object[] { dataType, connString, userName, userPwd, message };
                    object retvl = initUserLoginMethod.Invoke(s_OutBridge, initUserLoginMethodParams);//对输出参数的处理
                    // Reflection writes the value of an out parameter back into the argument
                    // array, so the login message is read from the array's last slot, not from the
                    // local variable.
                    if (initUserLoginMethodParams[initUserLoginMethodParams.Length - 1] != null)
                    {
                        message = initUserLoginMethodParams[initUserLoginMethodParams.Length - 1].ToString();
                    }

                    // Convert.ToBoolean treats a null return as false, so anything but a true
                    // result counts as a failed login.
                    if (!Convert.ToBoolean(retvl))
                    {
                        string msg = "初始化Epdm失败！" + message;
                        AlvaVia.Windows.CoreRuntime.SystemInfo.ShowMessageInfo(msg);
                        return;
                    }

                    s_EpdmInited = true;
                }
                #endregion

                #region ToolBoxItemClick
                // The check is case-insensitive and matches anywhere in strParam, so any value
                // containing "registerinfo" calls the parameterless RegisterInfo.
                if (!string.IsNullOrEmpty(strParam) && strParam.ToLower().Contains("registerinfo"))
                {
                    MethodInfo registerInfoMethod = s_OutBridgeType.GetMethod("RegisterInfo");
                    registerInfoMethod.Invoke(s_OutBridge, null);
                }
                else if (!string.IsNullOrEmpty(strParam))
                {
                    MethodInfo toolBoxItemClickMethod = s_OutBridgeType.GetMethod("ToolBoxItemClick");

                    // Every open MDI child is closed before the main MDI parent and strParam are
                    // handed to ToolBoxItemClick.
                    AlvaVia.Windows.CoreRuntime.MdiContainer.CloseAllMdiChildForm();
                    toolBoxItemClickMethod.Invoke(s_OutBridge, new object[] { AlvaVia.Windows.CoreRuntime.MdiContainer.MdiParent, strParam });
                }
                else
                {
                    // An empty strParam only shows this prompt, but the bridge load and login
                    // above have already run.
                    SystemInfo.ShowMessageInfo("请设置Epdm模块ID！");
                }
                #endregion
            }
            catch (Exception ex)
            {
                AlvaVia.Common.ExceptionLog.Write(ex);

                string msg = "加载Epdm失败！" + ex.Message;
                AlvaVia.Windows.CoreRuntime.SystemInfo.ShowMessageInfo(msg);
            }
        }
        #endregion
    }
}
