/*
 * Holds the message text and an optional action that DialogManager runs when OK is pressed.
 */
using System;

public class MsgDialogParam
{
    public string msg;

    public Action cb;
}
