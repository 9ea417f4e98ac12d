/*
 * Static front end for the modal message window. Each Show method builds a new FormMsgBox, sets
 * its icon, buttons and text, and blocks in ShowDialog until the window closes. The plain-message
 * variants share SetMsgBox and show an OK button. ShowYesAndNo shows Yes/No and returns the
 * window's result. ShowInput opens a separate input dialog and returns the value its view model
 * holds.
 */
using System;
using log4net;

namespace frontend
{
    /// <summary>
    /// MsgBox 的摘要说明。
    /// </summary>
    public abstract class MsgBox
    {
        private static readonly ILog log = LogManager.GetLogger("MsgBox");

        /// <summary>
        /// The four plain variants differ only in the MsgType passed on, which picks the icon.
        /// </summary>
        public static void ShowMessage(string text, bool isAutocancel = false, int time = 3, Action callback = null)
        {
            SetMsgBox(text, MsgType.message, isAutocancel, time, callback);
        }

        public static void ShowInformation(string text, bool isAutocancel = false, int time = 3, Action callback = null)
        {
            SetMsgBox(text, MsgType.notify, isAutocancel, time, callback);
        }

        public static void ShowWarning(string text, bool isAutocancel = false, int time = 3, Action callback = null)
        {
            SetMsgBox(text, MsgType.warning, isAutocancel, time, callback);
        }

        public static void ShowError(string text, bool isAutocancel = false, int time = 3, Action callback = null)
        {
            SetMsgBox(text, MsgType.error, isAutocancel, time, callback);
        }

        /// <summary>
        /// MessageBox.Show("",YesNo)替换
        /// </summary>
        public static bool ShowYesAndNo(string text, bool isAutocancel = false, int time = 3, bool DefaultOffYes = true, Action callback = null)
        {
            // DefaultOffYes is passed on, so an auto-close picks Yes or No. The plain variants
            // leave it at its default, true.
            FormMsgBox msgPanel = new FormMsgBox(isAutocancel, time, DefaultOffYes);      //是否自定关闭
            msgPanel.SetImage(MsgType.warning);
            // false selects the Yes and No buttons instead of OK.
            msgPanel.SetVisibility(false);
            msgPanel.MsgText.Text = text;

            if (callback != null)
                msgPanel.SetCallback(callback);

            // Blocks until the window closes, so result is final when read below.
            msgPanel.ShowDialog();

            // false unless Yes was clicked, or the timeout chose Yes.
            return msgPanel.result;
        }

        private static void SetMsgBox(string text, MsgType msgType, bool isAutocancel = false, int time = 3, Action callback = null)
        {
            try
            {
                FormMsgBox msgPanel = new FormMsgBox(isAutocancel, time);
                msgPanel.SetImage(msgType);
                msgPanel.SetVisibility(true);
                msgPanel.MsgText.Text = text;

                if (callback != null)
                    msgPanel.SetCallback(callback);

                // Any exception while building or showing the window is logged and then thrown
                // again to the caller.
                msgPanel.ShowDialog();
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }

        public static string ShowInput(string title, string text = "")
        {
            try
            {
                string inputStr = string.Empty;
                backend.util.msgBox.InputBox inputBox = new backend.util.msgBox.InputBox(title, text);
                inputBox.ShowDialog();
                // Read after ShowDialog returns, so it holds the value at the moment the dialog
                // closed.
                inputStr = inputBox.inputBoxViewModel.ValueStr;
                return inputStr;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                throw ex;
            }
        }
    }
}
