/*
 * Keeps process-wide static state about the host application, such as its window handle, process
 * name, folders and a session id, and uses it to close, restart, find and raise that application.
 * Most members find the host by process name when ProcessName is set and by the stored window
 * handle otherwise, so the host must assign these properties before calling them.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Security.Permissions;

namespace ClrLib
{
	/// <summary>
	/// WeldavikApp contains functionality for communicating with the rest of
	/// the WELDAVIK Utility parts: ddsmain, webupdate and airlibrary
	/// and some other miscellaneous functions.  
	/// </summary>
	public class WeldavikApp
	{
		private static string iniFileLocation = null;
		private static string exeFolder = null;
		private static string exeFileName = null;
		private static string processName = null;

		private static IntPtr weldavikAppWindowHandle = IntPtr.Zero;
		private static DialogResult closeApp = DialogResult.None;
		private static Guid sSessionId = new Guid();
		private static bool sSessionIdIsCreated = false;
		private static object sSessionIdInstanceLock = new Object();

		public static IntPtr WeldavikAppWindowHandle
		{
			get { return weldavikAppWindowHandle; }
			set
			{
				weldavikAppWindowHandle = value;
			}
		}

		public static string WeldavikMainLocation
		{
			get { return iniFileLocation; }
			set
			{
				iniFileLocation = value;
			}
		}

		public static string ExeFolder
		{
			get { return exeFolder; }
			set
			{
				exeFolder = value;
			}
		}

		public static string ExeFileName
		{
			get { return exeFileName; }
			set
			{
				exeFileName = value;
			}
		}

		public static DialogResult CloseApp
		{
			get { return closeApp; }
			set
			{
				closeApp = value;
			}
		}

		public static string ProcessName
		{
			get { return processName; }
			set
			{
				processName = value;
			}
		}

		/// <summary>
		/// Creates one GUID per process on first read; the second check inside the lock stops two
		/// racing threads from producing different ids.
		/// </summary>
		public static Guid SessionId
		{
			get 
			{
				if (!sSessionIdIsCreated)
				{
					lock (sSessionIdInstanceLock)
					{
						if (!sSessionIdIsCreated)
						{
							sSessionId = Guid.NewGuid();
							sSessionIdIsCreated = true;
						}
					}
				}
				return sSessionId; 
			}
		}

		
		/// <summary>
		/// Callback for the enumeration in vClose: each window whose root owner is the stored host
		/// handle is sent WM_COMMAND with a fixed command id, and returning true keeps the
		/// enumeration going.
		/// </summary>
		public static bool boWindowEnumProc(IntPtr hwnd, int lParam)
		{
			IntPtr parentWindow = NativeMethods.GetAncestor(hwnd, NativeMethods.GetAncestorFlags.GetRootOwner);

			if( parentWindow == weldavikAppWindowHandle ) 
			{
				NativeMethods.SendMessage(hwnd, 0x0111, new IntPtr(0x0228), IntPtr.Zero);    
			}
			return true;
		}

		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public static void vRestart(string sExeDir, bool boClose, bool boStartWebUpdate, string sWebupdateArgs, string sWebresDir, string sIniDir)
		{   
			// Closing comes before the helper check, so with boClose set the host is closed even
			// if the helper is missing.
			if( boClose )
			{
				vClose();
			}

		if( !System.IO.File.Exists(sExeDir + @"\WeldavikWebUpdateHelper.exe") )
		{			
			System.Windows.Forms.MessageBox.Show("WeldavikWebUpdateHelper.exe not found in " + sExeDir, "Warning", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
			return;
		}

		try
		{
			Process p = new Process();
			p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo.CreateNoWindow = true;
			p.StartInfo.FileName = sExeDir + @"\WeldavikWebUpdateHelper.exe";
			// With ProcessName "App" the helper gets /processName "App" and /exeFilename App.exe;
			// without it, the helper gets the window handle's number and ExeFileName.
			// boStartWebUpdate is written as True or False, and sWebupdateArgs is appended last
			// without quotes.
			if (processName != null)
			{
				p.StartInfo.Arguments = "/startInstall /iniFolder \"" + sIniDir + "\" /processName \"" + processName + "\" /exeFolder \"" + sExeDir +"\" /exeFilename " + processName + ".exe" + 
							" /startWebUpdate " + boStartWebUpdate.ToString() + " /webresDir \"" + sWebresDir + "\" /webupdateArgs " + sWebupdateArgs;
			}
			else
			{
				p.StartInfo.Arguments = "/startInstall /iniFolder \"" + sIniDir + "\" /windowHandle \"" + weldavikAppWindowHandle.ToString() + "\" /exeFolder \"" + sExeDir +"\" /exeFilename " + exeFileName + 
							" /startWebUpdate " + boStartWebUpdate.ToString() + " /webresDir \"" + sWebresDir + "\" /webupdateArgs " + sWebupdateArgs;
			}
			p.Start();

			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public static void vClose()
		{
			NativeMethods.WindowEnumDelegate wed = new NativeMethods.WindowEnumDelegate(boWindowEnumProc);

			// A null parent makes EnumChildWindows visit top-level windows, and boWindowEnumProc
			// filters them by owner.
			NativeMethods.EnumChildWindows(IntPtr.Zero, wed, IntPtr.Zero);

			// Only the process whose main window is the stored handle is asked to close, after a
			// half-second pause; every ddsutil process is then killed.
			foreach( Process p in Process.GetProcessesByName( ProcessName )) 
				{
				if (p.MainWindowHandle == WeldavikAppWindowHandle)
					{
					System.Threading.Thread.Sleep(500);
					p.CloseMainWindow();
					}
				}

			foreach(Process p in Process.GetProcessesByName( "ddsutil" )) 
                p.Kill();
		}

		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public static void vBringToFront()
		{
			// With ProcessName set, every process of that name is raised in turn.
			if (ProcessName != null)
			{
				foreach (Process p in Process.GetProcessesByName(processName)) 
				{
					NativeMethods.SetForegroundWindow(p.MainWindowHandle);
				}
			}
			else
			{
				NativeMethods.SetForegroundWindow(weldavikAppWindowHandle);
			}
		}

		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public static bool IsRunning()
		{
			bool isRunning = false;

			Process[] processes = Process.GetProcessesByName(ProcessName);
			
			// True as soon as one process named ProcessName exists.
			foreach (Process proc in processes)
			{
				isRunning = true;
				break;
			}

			return isRunning;
		}


		[PermissionSet(SecurityAction.LinkDemand, Name = "FullTrust")]
		public static bool IsWebupdateRunning()
		{
			return ( Process.GetProcessesByName( "ddswebupdate" ).Length != 0 || Process.GetProcessesByName( "ddswebupdateinterop" ).Length != 0 );
		}

		
		/// <summary>
		/// Follows GW_HWNDNEXT from the window FindWindowA returns for no class or title. Returns
		/// the first window whose title starts with sTitle, or IntPtr.Zero; an empty sTitle matches
		/// the first window.
		/// </summary>
		public static IntPtr iGetWindowPartial(string sTitle)
		{
			for (IntPtr hWnd = NativeMethods.FindWindowA(null, null); hWnd != IntPtr.Zero; hWnd = NativeMethods.GetWindow(hWnd, (int)NativeMethods.GETWINDOW_CMD.GW_HWNDNEXT))
			{
				// One extra character leaves room for the terminating null that GetWindowText
				// writes.
				StringBuilder sbText = new StringBuilder(NativeMethods.GetWindowTextLength(hWnd) + 1); NativeMethods.GetWindowText(hWnd, sbText, sbText.Capacity);
				if (sbText.ToString().StartsWith(sTitle))
				{
					return hWnd;
				}
			}
			return IntPtr.Zero;
		}
	}
}
