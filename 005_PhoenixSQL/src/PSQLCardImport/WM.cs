namespace PSQLCardImport
{
    /// <summary>Window messages, as NativeMethods.MessageHandler receives them.</summary>
    public enum WM
    {
        CLOSE = 0x0010,
        QUIT = 0x0012,
        SYSCOMMAND = 0x0112,
        COPYDATA = 0x004A
    }
}
