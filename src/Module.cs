/// <summary>
/// Windows Forms needs STA set before Run, which blocks until the window closes.
/// </summary>
internal class Module { public static int WinMain(System.IntPtr hInstance, System.IntPtr hPrevInstance, System.IntPtr lpCmdLine, int nCmdShow) { System.Threading.Thread.CurrentThread.ApartmentState = System.Threading.ApartmentState.STA; System.Windows.Forms.Application.Run(new gfX3.Form1()); return 0; } }
