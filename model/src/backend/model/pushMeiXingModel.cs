/*
 * Message model for a test-progress notification: title, subject and sender start with preset text
 * that callers may overwrite, while Account and Content start null for the caller to set.
 */
using log4net.Repository.Hierarchy;

namespace backend.model
{
    public class PushMeiXingModel
    {
        string title = "实验室自动化测试进度通知";
        string subject = "测试状态";
        string account;
        string content;
        string msgFrom = "MDT软件";

        public string Account { get => account; set => account = value; }
        public string Title { get => title; set => title = value; }
        public string Subject { get => subject; set => subject = value; }
        public string Content { get => content; set => content = value; }
        public string MsgFrom { get => msgFrom; set => msgFrom = value; }
    }
}
