/// <summary>
/// Names the dialog that DialogManager.Show opens; Show uses it only in its log line.
/// </summary>
public enum DialogIndex
{
    MsgDialog,
    LACK_GOLD_CASH_DIALOG
}
