using System;

/// <summary>
/// The status lines of the per-item holders, shown like ContactCopyProgress.ShowContactStatus.
/// </summary>
partial class ExportProgressForm
{
    private sealed partial class PstContentProgress
    {
        internal void ShowContentStatus()
        {
            form.lblFileInformation.Text = StringTable.aso(40040950) + form.selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    private sealed partial class ExchangeContentProgress
    {
        internal void ShowContentStatus()
        {
            form.lblFileInformation.Text = StringTable.aso(40040950) + form.selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    private sealed partial class PstDeliveryProgress
    {
        internal void ShowDeliveryStatus()
        {
            form.lblFileInformation.Text = StringTable.aso(40040950) + form.selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    private sealed partial class MessageCopyProgress
    {
        internal void ShowCopyStatus()
        {
            form.lblFileInformation.Text = StringTable.aso(40040950) + form.selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }

    private sealed partial class MessageSendProgress
    {
        internal void ShowSendStatus()
        {
            form.lblFileInformation.Text = StringTable.aso(40040950) + form.selectedDisplayName + StringTable.aso(40040989) + message.Subject + "...";
        }
    }
}
