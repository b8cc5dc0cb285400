/*
 * A central table of the user-facing texts: menu entries, dialog labels, help lines and status
 * messages, each a public static string read by name. Being plain static fields rather than
 * constants, each can be reassigned at run time, and every later read sees the new text.
 */
using System;

namespace sk.allanix.sphere.texts
{
	/// <summary>
	/// Every member is static, so creating an instance gives access to nothing extra.
	/// </summary>
	public class AppStrings
	{

        public AppStrings()
		{
		}

        public static String STR_OK = "Ok";
        public static String STR_CANCEL = "Cancel";
        /// <summary>
        /// Texts ending in a colon are labels that carry their own colon; callers should not add
        /// another.
        /// </summary>
        public static String STR_EXPIRES = "Expires:";
        // System field
        public static String STR_SYS = "System";
        public static String STR_FULLSCREEN = "Fullscreen";
        public static String STR_ICONDEPTH = "Default icon depth:";
        public static String STR_APPDEPTH = "Default app depth:";

        // View field
        public static String STR_SHOWMAP = "Show Map";
        /// <summary>
        /// Show Map and Hide Map are two separate texts, so whichever is displayed must be picked
        /// by the caller.
        /// </summary>
        public static String STR_HIDEMAP = "Hide Map";
        public static String STR_PREVWIN = "Previous window";
        public static String STR_NEXTWIN = "Next window";
        public static String STR_FOV = "Field of view:";

        // Settings field
        public static String STR_STARTUP = "Run on startup";
        public static String STR_BACKGROUND = "Background:";
        public static String STR_NONE = "None";
        public static String STR_GRIDONLY = "Grid";
        public static String STR_SYSWALLPAPER = "System Wallpaper";
        public static String STR_COLORS = "Colors";
        public static String STR_NAVCOLOR = "Map Color";
        public static String STR_SELECTCOLOR = "Selection Color";
        public static String STR_GRIDCOLOR = "Grid Color";
        /// <summary>
        /// The unit, milliseconds, is part of the label text itself.
        /// </summary>
        public static String STR_INTERVAL = "Update Interval (ms):";
        public static String STR_TEXQUAL = "Max Texture Quality:";
        public static String STR_MID = "Middle";
        public static String STR_UHIGH = "Ultra High";
        public static String STR_HIGH = "High";
        /// <summary>
        /// These four quality texts carry no numeric level; mapping each to a setting is left to
        /// the code that shows them.
        /// </summary>
        public static String STR_LOW = "Low";

        // Hot objects field
		public static String STR_KBOARD = "Keyboard";
        public static String STR_SEND2SPHERE = "Send to sphere:";

        // Help field
        public static String STR_HELP = "Help";
        public static String STR_MULTISELECT = "Multiple select";
        /// <summary>
        /// Help texts 1 to 9 describe actions only; the keys or buttons they go with are not part
        /// of these strings.
        /// </summary>
        public static String STR_HELP1 = "Move selected object or view back and forward";
        public static String STR_HELP2 = "Rotate selected object or view";
        public static String STR_HELP3 = "Rotate view (press)";
        public static String STR_HELP4 = "Move view back and forward (scroll)";
        public static String STR_HELP5 = "Select object and move";
        /// <summary>
        /// Parenthesised words such as (doubleclick) and (scroll) are part of the displayed text.
        /// </summary>
        public static String STR_HELP6 = "Activate object (doubleclick)";
        public static String STR_HELP7 = "Move selected object back or forward";
        public static String STR_HELP8 = "Context menus";
        public static String STR_HELP9 = "Rotate view";

        // Reset/Exit field
        public static String STR_EXIT = "Exit";
        public static String STR_DEFAULTS = "Defaults";
        public static String STR_GRIDSNAP = "Snap to grid";

        // Title bar text
		public static String STR_INIT = "Initializing...";
		/// <summary>
		/// The initializing texts end with a literal three-dot ellipsis inside the string.
		/// </summary>
		public static String STR_INITFORMS = "Initializing forms...";
		public static String STR_INITG = "Initializing graphics...";
		public static String STR_INITENV = "Initializing environment...";

        // Contexxt menu
        public static String STR_ARRANGEWIN = "Arrange windows";
        public static String STR_SHOWWIN = "Show windows";
        public static String STR_REFRESH = "Refresh";
        public static String STR_LOADPIX = "Load pictures";
        public static String STR_RESET = "Reset";
        public static String STR_CHECKUPDATES = "Check for updates on start";
        public static String STR_CHECKNOW = "Check now";
        public static String STR_CHECKINGUPDATES = "Checking for updates...";
        public static String STR_UPDATING = "Updating. Please wait...";

        // Element context menu
        public static String STR_ROTATE = "Rotate";
        public static String STR_MOVE = "Move";
        public static String STR_PROPS = "Properties";  
        public static String STR_OPEN = "Open";
        public static String STR_REMOVE = "Remove";
        /// <summary>
        /// Make active and Make inactive are distinct strings; a menu that toggles must choose
        /// between them.
        /// </summary>
        public static String STR_MAKEACTIVE = "Make active";
        public static String STR_MAKEINACTIVE = "Make inactive";

        // Position cntext menu
        public static String STR_CENTERVIEW = "Center View";

        // -OTHER-

        // Messageboxes
        public static String STR_SURE = "Are you sure?";
    }
}
