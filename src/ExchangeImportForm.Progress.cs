/*
 * Drives the import window's progress bar and status label from the per-pair, per-folder and
 * per-message context objects. Each folder context, whether contact, calendar or task, has one
 * step that sizes the bar for its folder, one that advances it and one that sets it back to zero.
 * Each message context reaches the same form through Parent.Owner to show its folder and subject.
 * The shared helpers keep the bar's range and text in one place, so the three kinds of folder
 * behave alike.
 */
using Aspose.Email.Mapi;
using Aspose.Email.Storage.Pst;

/// <summary>
/// The UI steps of the per-pair, per-folder and per-message contexts, run through Invoke. They do
/// what MailFolderContext and MailMessageContext do, through the shared steps below.
/// </summary>
partial class ExchangeImportForm
{
    private void InitProgress(FolderInfo folder)
    {
        // The demo bar is sized to 20, the per-folder count that DemoNoticeForm names, instead of
        // the folder's ContentCount.
        if (this.isDemo)
        {
            this.progressBar.Maximum = 20;
        }
        else
        {
            this.progressBar.Maximum = folder.ContentCount;
        }
        this.progressBar.Value = 0;
        this.statusLabel.Text = StringTable.aso(40015726) + folder.DisplayName + StringTable.aso(40040983);
    }

    private void StepProgress()
    {
        // Setting ProgressBar.Value above Maximum throws, so extra steps stop at a full bar. With
        // Maximum 20, the 21st and later steps leave Value at 20; with an empty folder, where
        // Maximum is 0, the bar never moves.
        if (this.progressBar.Value < this.progressBar.Maximum)
        {
            this.progressBar.Value++;
        }
    }

    private void SetMessageStatus(FolderInfo folder, MapiMessage message)
    {
        this.statusLabel.Text = StringTable.aso(40015752) + folder.DisplayName + StringTable.aso(40040989) + message.Subject + StringTable.aso(40040983);
    }

    private sealed partial class ImportItemContext
    {
        /// <summary>
        /// Shows the pair's second value, which Program fills with the mailbox argument.
        /// </summary>
        internal void ayc()
        {
            this.Owner.statusLabel.Text = StringTable.aso(40042300) + this.Pair.GetSecond() + StringTable.aso(40040983);
        }
    }

    private sealed partial class ContactFolderContext
    {
        internal void ayg()
        {
            this.Owner.InitProgress(this.Folder);
        }

        internal void ayh()
        {
            this.Owner.StepProgress();
        }

        internal void ayi()
        {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class ContactMessageContext
    {
        internal void ayl()
        {
            this.Parent.Owner.SetMessageStatus(this.Parent.Folder, this.Message);
        }
    }

    private sealed partial class CalendarFolderContext
    {
        internal void ays()
        {
            this.Owner.InitProgress(this.Folder);
        }

        internal void ayt()
        {
            this.Owner.StepProgress();
        }

        internal void ayu()
        {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class CalendarMessageContext
    {
        internal void ayo()
        {
            this.Parent.Owner.SetMessageStatus(this.Parent.Folder, this.Message);
        }
    }

    private sealed partial class TaskFolderContext
    {
        internal void ayy()
        {
            this.Owner.InitProgress(this.Folder);
        }

        internal void ayz()
        {
            this.Owner.StepProgress();
        }

        internal void aza()
        {
            this.Owner.progressBar.Value = 0;
        }
    }

    private sealed partial class TaskMessageContext
    {
        internal void azd()
        {
            this.Parent.Owner.SetMessageStatus(this.Parent.Folder, this.Message);
        }
    }
}
