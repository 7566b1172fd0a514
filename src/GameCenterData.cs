using System;
using System.Runtime.InteropServices;

#region GameCenter

[Serializable]
public struct SavedGameDataGameCenter {
	/// <summary>
	/// LPStr marshals these strings as null-terminated ANSI char pointers for native code.
	/// </summary>
	[MarshalAs(UnmanagedType.LPStr)]
	public string deviceName;
	[MarshalAs(UnmanagedType.LPStr)]
	public string name;
	public double modificationDate;	// this should be NSDate, whatever, just spoof it with a double for now
}

public delegate void boolCallbackDelegate(bool success);
public delegate void byteArrayPtrCallbackDelegate(IntPtr dataPtr, int length);
/// <summary>
/// length is long here but int in the byte array callback.
/// </summary>
public delegate void saveGamesCallbackDelegate(IntPtr gamesPtr, long length);

#endregion
