/*
 * Asks the Windows Restart Manager which processes have a file open and reports whether one of
 * them has the given process id. FileIsLockedByProcess opens a session, registers the one file,
 * queries the holder list in two passes and ends the session in a finally block. Every nonzero API
 * result yields false rather than an exception.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace DevExpress.Utils.Design {
	static class ProcessUtil {
		enum RM_APP_TYPE {
			RmUnknownApp = 0,
			RmMainWindow = 1,
			RmOtherWindow = 2,
			RmService = 3,
			RmExplorer = 4,
			RmConsole = 5,
			RmCritical = 1000
		}
		struct RM_UNIQUE_PROCESS {
			public int dwProcessId;
			public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
		}
		const int RmRebootReasonNone = 0;
		const int CCH_RM_MAX_APP_NAME = 255;
		const int CCH_RM_MAX_SVC_NAME = 63;
		/// <summary>
		/// Sequential Unicode layout whose fixed-length name buffers are one character longer than
		/// the maximum name lengths (256 and 64 characters) to hold the terminator. The field order
		/// must match the native structure so RmGetList can fill the array.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct RM_PROCESS_INFO {
			public RM_UNIQUE_PROCESS Process;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
			public string strAppName;
			[MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
			public string strServiceShortName;
			public RM_APP_TYPE ApplicationType;
			public uint AppStatus;
			public uint TSSessionId;
			[MarshalAs(UnmanagedType.Bool)]
			public bool bRestartable;
		}
		[DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
		static extern int RmRegisterResources(uint pSessionHandle, uint nFiles, string[] rgsFilenames, uint nApplications, [In] RM_UNIQUE_PROCESS[] rgApplications, uint nServices, string[] rgsServiceNames);
		[DllImport("rstrtmgr.dll", CharSet = CharSet.Auto)]
		static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);
		[DllImport("rstrtmgr.dll")]
		static extern int RmEndSession(uint pSessionHandle);
		[DllImport("rstrtmgr.dll")]
		static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded, ref uint pnProcInfo, [In, Out] RM_PROCESS_INFO[] rgAffectedApps, ref uint lpdwRebootReasons);
		public static bool FileIsLockedByProcess(string path, int processId) {
			uint handle;
			string key = Guid.NewGuid().ToString();
			int res = RmStartSession(out handle, 0, key);
			if(res != 0) return false;
			try {
				const int ERROR_MORE_DATA = 234;
				uint pnProcInfoNeeded = 0, pnProcInfo = 0, lpdwRebootReasons = RmRebootReasonNone;
				string[] resources = new string[] { path };
				res = RmRegisterResources(handle, (uint)resources.Length, resources, 0, null, 0, null);
				if(res != 0) {
					return false;
				}
				// The first pass uses a null buffer and a count of zero. A return of 0 means no
				// process holds the file, so control falls through to the final return false.
				// ERROR_MORE_DATA (234) means pnProcInfoNeeded now holds the number of entries to
				// allocate.
				res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, null, ref lpdwRebootReasons);
				if(res == ERROR_MORE_DATA) {
					RM_PROCESS_INFO[] processInfo = new RM_PROCESS_INFO[pnProcInfoNeeded];
					pnProcInfo = pnProcInfoNeeded;
					// On success, pnProcInfo is rewritten to the number of entries filled, which
					// bounds the scan. If the list grew between passes, the call returns nonzero
					// and the method returns false.
					res = RmGetList(handle, out pnProcInfoNeeded, ref pnProcInfo, processInfo, ref lpdwRebootReasons);
					if(res == 0) {
						for (int i = 0; i < pnProcInfo; i++) {
							try {
								if(processInfo[i].Process.dwProcessId == processId)
									return true;
							}
							catch(ArgumentException) { }
						}
						return false;
					}
					else {
						return false;
					}
				}
				else if(res != 0) {
					return false;
				}
			}
			finally {
				RmEndSession(handle);
			}
			return false;
		}
	}
}
