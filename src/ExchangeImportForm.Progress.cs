using System;

/// <summary>
/// The UI steps of the per-pair, per-folder and per-message contexts, run through Invoke like
/// MailFolderContext and MailMessageContext.
/// </summary>
partial class ExchangeImportForm
{
    private sealed partial class ImportItemContext
    {
        internal void ayc()
        {
            this.Owner.statusLabel.Text = StringTable.aso(40042300) + this.Pair.GetSecond() + StringTable.aso(40040983);
        }
    }

    private sealed partial class ContactFolderContext
    {
        internal void ayg()
        {
            if (this.Owner.isDemo)
            {
                this.Owner.progressBar.Maximum = 20;
            }
            else
            {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringTable.aso(40015726) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        internal void ayh()
        {
            if (this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)
            {
                this.Owner.progressBar.Value++;
            }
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
            this.Parent.Owner.statusLabel.Text = StringTable.aso(40015752) + this.Parent.Folder.DisplayName + StringTable.aso(40040989) + this.Message.Subject + StringTable.aso(40040983);
        }
    }

    private sealed partial class CalendarFolderContext
    {
        internal void ays()
        {
            if (this.Owner.isDemo)
            {
                this.Owner.progressBar.Maximum = 20;
            }
            else
            {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringTable.aso(40015726) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        internal void ayt()
        {
            if (this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)
            {
                this.Owner.progressBar.Value++;
            }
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
            this.Parent.Owner.statusLabel.Text = StringTable.aso(40015752) + this.Parent.Folder.DisplayName + StringTable.aso(40040989) + this.Message.Subject + StringTable.aso(40040983);
        }
    }

    private sealed partial class TaskFolderContext
    {
        internal void ayy()
        {
            if (this.Owner.isDemo)
            {
                this.Owner.progressBar.Maximum = 20;
            }
            else
            {
                this.Owner.progressBar.Maximum = this.Folder.ContentCount;
            }
            this.Owner.progressBar.Value = 0;
            this.Owner.statusLabel.Text = StringTable.aso(40015726) + this.Folder.DisplayName + StringTable.aso(40040983);
        }

        internal void ayz()
        {
            if (this.Owner.progressBar.Value < this.Owner.progressBar.Maximum)
            {
                this.Owner.progressBar.Value++;
            }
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
            this.Parent.Owner.statusLabel.Text = StringTable.aso(40015752) + this.Parent.Folder.DisplayName + StringTable.aso(40040989) + this.Message.Subject + StringTable.aso(40040983);
        }
    }
}
