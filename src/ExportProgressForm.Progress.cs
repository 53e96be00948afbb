/*
 * Builds one status line for the export window from the selected display name and a message's
 * subject, ending in an ellipsis. Each of the five nested progress holders passes its own message
 * to ShowItemStatus, so all five show the same kind of line.
 */
using Aspose.Email.Mapi;

/// <summary>
/// The status lines of the per-item holders, the same line ContactCopyProgress.ShowContactStatus
/// shows.
/// </summary>
partial class ExportProgressForm
{
    private void ShowItemStatus(MapiMessage message)
    {
        // The name comes from the form's selectedDisplayName rather than from the holder, so every
        // line shows the form's current selection.
        lblFileInformation.Text = StringTable.aso(40040950) + selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
    }

    private sealed partial class PstContentProgress
    {
        internal void ShowContentStatus()
        {
            form.ShowItemStatus(message);
        }
    }

    private sealed partial class ExchangeContentProgress
    {
        internal void ShowContentStatus()
        {
            form.ShowItemStatus(message);
        }
    }

    private sealed partial class PstDeliveryProgress
    {
        internal void ShowDeliveryStatus()
        {
            form.ShowItemStatus(message);
        }
    }

    private sealed partial class MessageCopyProgress
    {
        internal void ShowCopyStatus()
        {
            form.ShowItemStatus(message);
        }
    }

    private sealed partial class MessageSendProgress
    {
        internal void ShowSendStatus()
        {
            form.ShowItemStatus(message);
        }
    }
}
