// Stand-in for Microsoft.AppCenter.Crashes.ErrorAttachmentLog: a file attached to an error report.
using System.Text;

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>
    /// Keeps an attachment's text as UTF-8 bytes under a text/plain type, and Text decodes them
    /// back.
    /// </summary>
    public class ErrorAttachmentLog
    {
        public string FileName { get; private set; }

        public string ContentType { get; private set; }

        public byte[] Data { get; private set; }

        public string Text => Data == null ? null : Encoding.UTF8.GetString(Data);

        public static ErrorAttachmentLog AttachmentWithText(string text, string fileName)
        {
            return new ErrorAttachmentLog
            {
                FileName = fileName,
                ContentType = "text/plain",
                Data = text == null ? null : Encoding.UTF8.GetBytes(text)
            };
        }
    }
}
