// Stand-in for System.Windows.MessageBox: prints the caption, the text and the buttons, and reads the
// answer, ok or cancel, from standard input.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            bool canCancel = button == MessageBoxButton.OKCancel;
            Console.WriteLine("【" + caption + "】" + messageBoxText + (canCancel ? "  (ok / cancel)" : "  (ok)"));
            for (string answer; (answer = Typing.readLine()) != null;)
            {
                if (answer == "ok")
                    return MessageBoxResult.OK;
                if (answer == "cancel" && canCancel)
                    return MessageBoxResult.Cancel;
                Console.WriteLine(canCancel ? "ok / cancel?" : "ok?");
            }
            // The end of input closes the box as the back key does.
            return canCancel ? MessageBoxResult.Cancel : MessageBoxResult.OK;
        }
    }

    // The lines typed on standard input, echoed when they come from a file or a pipe.
    internal static class Typing
    {
        internal static string readLine()
        {
            string line = Console.ReadLine()?.Trim();
            if (line != null && Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            return line;
        }
    }
}
