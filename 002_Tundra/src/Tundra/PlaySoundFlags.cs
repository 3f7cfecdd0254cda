namespace Tundra
{
	/// <summary>
	/// PlaySoundFlags enum
	/// </summary>
    public enum PlaySoundFlags
    {
		/// <summary>
		/// Play sound variable SND_SYNC
		/// </summary>
        SND_SYNC = 0,
		/// <summary>
		/// Play sound variable SND_ASYNC
		/// </summary>
        SND_ASYNC = 1,
		/// <summary>
		/// Play sound variable SND_NODEFAULT
		/// </summary>
        SND_NODEFAULT = 2,
		/// <summary>
		/// Play sound variable SND_MEMORY
		/// </summary>
        SND_MEMORY = 4,
		/// <summary>
		/// Play sound variable SND_LOOP
		/// </summary>
        SND_LOOP = 8,
		/// <summary>
		/// Play sound variable SND_NOSTOP
		/// </summary>
        SND_NOSTOP = 0x10,
		/// <summary>
		/// Play sound variable  SND_NOWAIT
		/// </summary>
        SND_NOWAIT = 0x2000,
		/// <summary>
		/// Play sound variable SND_ALIAS
		/// </summary>
        SND_ALIAS = 0x10000,
		/// <summary>
		/// Play sound variable SND_ALIAS_ID
		/// </summary>
        SND_ALIAS_ID = 0x110000,
		/// <summary>
		/// Play sound variable SND_FILENAME
		/// </summary>
        SND_FILENAME = 0x20000,
		/// <summary>
		/// Play sound variable SND_RESOURCE
		/// </summary>
        SND_RESOURCE = 0x40004,
    }
}
