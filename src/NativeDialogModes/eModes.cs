namespace NativeDialogModes
{
    public enum eModes
    {
        /// <summary>
        /// FAST_APP_SWITCH_SHARE_DIALOG implicitly takes the value 1.
        /// </summary>
        WEBVIEW_DIALOG_MODE = 0,
        FAST_APP_SWITCH_SHARE_DIALOG
    }
}
