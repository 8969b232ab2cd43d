/*
 * Keeps at most one open dialog in a static field: Show replaces any dialog that is open, and OnOK
 * clears it before running its callback, so a callback that opens a new dialog leaves that dialog
 * open.
 */
using UnityEngine;

public class DialogManager
{
    private static MsgDialogParam current;

    public static void Show(DialogIndex index, MsgDialogParam param)
    {
        current = param;
        Debug.Log("+++ Dialog " + index + ": " + param.msg);
    }

    //玩家点击OK: 关闭对话框, 再执行回调
    public static void OnOK()
    {
        // With no dialog open, OnOK only logs the close.
        MsgDialogParam param = current;
        current = null;
        Debug.Log("+++ Dialog closed");
        if (param != null && param.cb != null)
        {
            param.cb();
        }
    }
}
