/// <summary>
/// Windows Forms needs STA set before Run, which blocks until the window closes. [STAThread] on Main sets it.
/// </summary>
internal class Module { [System.STAThread] static void Main() { WinMain(System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero, 1); } public static int WinMain(System.IntPtr hInstance, System.IntPtr hPrevInstance, System.IntPtr lpCmdLine, int nCmdShow) { System.Windows.Forms.Application.Run(new gfX3.Form1()); return 0; } }
