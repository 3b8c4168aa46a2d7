namespace WindowsInstaller
{
	// -----------------------------
	// enum MsiMessageType
	// -----------------------------
	[System.Runtime.InteropServices.TypeIdentifier("000c1092-0000-0000-c000-000000000046", "WindowsInstaller.MsiMessageType")]
	public enum MsiMessageType
	{
		/// <summary>
		/// The message type sits in the high byte, e.g. Progress is 0x0A000000, and the button
		/// style sits in the low bits, so one int can hold both when they are OR-ed. FatalExit, Ok
		/// and Default1 are all 0.
		/// </summary>
		msiMessageTypeFatalExit		= 0x00000000,
		msiMessageTypeError			= 0x01000000,
		msiMessageTypeWarning		= 0x02000000,
		msiMessageTypeUser			= 0x03000000,
		msiMessageTypeInfo			= 0x04000000,
		msiMessageTypeFilesInUse	= 0x05000000,
		msiMessageTypeResolveSource	= 0x06000000,
		msiMessageTypeOutOfDiskSpace= 0x07000000,
		msiMessageTypeActionStart	= 0x08000000,
		msiMessageTypeActionData	= 0x09000000,
		msiMessageTypeProgress		= 0x0A000000,
		msiMessageTypeCommonData	= 0x0B000000,
		msiMessageTypeOk			= 0x00000000,
		msiMessageTypeOkCancel		= 0x00000001,
		msiMessageTypeAbortRetryIgnore= 0x00000002,
		msiMessageTypeYesNoCancel	= 0x00000003,
		msiMessageTypeYesNo			= 0x00000004,
		msiMessageTypeRetryCancel	= 0x00000005,
		msiMessageTypeDefault1		= 0x00000000,
		/// <summary>
		/// The default-button choice uses bits 8 and 9: 0x100 selects the second button and 0x200
		/// the third.
		/// </summary>
		msiMessageTypeDefault2		= 0x00000100,
		msiMessageTypeDefault3		= 0x00000200,
	}
		
	// -----------------------------
	// enum MsiUILevel
	// -----------------------------
	[System.Runtime.InteropServices.TypeIdentifier("000c1092-0000-0000-c000-000000000046", "WindowsInstaller.MsiUILevel")]
	public enum MsiUILevel
	{
		/// <summary>
		/// Levels 0 to 5 exclude one another, while the flags from 0x20 up can be OR-ed onto one of
		/// them, e.g. Basic with HideCancel gives 0x23.
		/// </summary>
		msiUILevelNoChange		= 0,			// unchanged
		msiUILevelDefault		= 1,			// default UI level
		msiUILevelNone			= 2,			// completely silent installation
		msiUILevelBasic			= 3,			// simple progress and error handling
		msiUILevelReduced		= 4,			// authored UI, wizard dialogs suppressed
		msiUILevelFull			= 5,			// authored UI with wizards, progress, errors
		// these are bit-flagged values (not mutually exclusive)
		msiUILevelHideCancel	= 0x00020,		// do not display the cancel button in basic UI
		msiUILevelProgressOnly	= 0x00040,		// display only progress and errors
		msiUILevelEndDialog		= 0x00080,		// display success/failure dialog at end of install
		msiUILevelSourceResOnly	= 0x00100,		// display only source resolution ui
	}
}
