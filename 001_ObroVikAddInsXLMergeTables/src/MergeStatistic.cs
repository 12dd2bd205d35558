/*
 * Collects counts from a merge and shows them in a single information message. Callers update the
 * counter fields during the merge and call Show once at the end; nothing is shown if EnableReport
 * is false.
 */
using System;

namespace ObroVik.AddIns.XLMergeTables
{
  [System.Runtime.InteropServices.ComVisible(false)]
  internal class MergeStatistic
  {
    internal MergeStatistic()
    {
      // Reporting is on by default; set EnableReport to false to suppress the message.
      EnableReport = true;
    }

    internal int TotalRows = 0;
    internal int MatchingRows = 0;
    internal int UpdatedColumns = 0;
    internal int AddedColumns = 0;
    internal int AddedRows = 0;

    internal bool EnableReport = true;
    internal void Show()
    {
      if (this.EnableReport)
      {
        string msg = string.Empty;
        // The row line is always included, even for zero. The singular template is used only for
        // exactly one, so zero and two both use the plural.
        if (this.MatchingRows==1)
        {
          // The newline is passed as a format argument so each template decides where its line
          // break goes.
          msg += string.Format(Localization.messages.msgProcessedRow, this.MatchingRows, this.TotalRows, "\n");
        }
        else
        {
          msg += string.Format(Localization.messages.msgProcessedRows, this.MatchingRows, this.TotalRows, "\n");
        }
        // Column and added-row lines appear only when their count is positive.
        if (this.UpdatedColumns > 0)
        {
          if(this.UpdatedColumns== 1)
          {
            msg += string.Format(Localization.messages.msgUpdatedColumn, this.UpdatedColumns, "\n");
          } 
          else
          {
            msg += string.Format(Localization.messages.msgUpdatedColumns, this.UpdatedColumns, "\n");
          }          
        }
        if (this.AddedColumns > 0)
        {
          if(this.AddedColumns== 1)
          {
            msg += string.Format(Localization.messages.msgAddedColumn, this.AddedColumns, "\n");
          }
          else
          {
            msg += string.Format(Localization.messages.msgAddedColumns, this.AddedColumns, "\n");
          }

        }
        if (this.AddedRows > 0)
        {
          if (this.AddedRows == 1)
          {
            msg += string.Format(Localization.messages.msgAddedNewRow, this.AddedRows, "\n");
          }
          else
          {
            msg += string.Format(Localization.messages.msgAddedNewRows, this.AddedRows, "\n");
          }
        }


        // Leading and trailing newlines left by the templates are trimmed so the message does not
        // end with a blank line.
        ObroVik.AddIns.Common.Messages.ShowInformation(
          XLMergeTables.AddinImages.merge_tables_all_16_64,
          msg.Trim(new char[] { '\n' }),
          Localization.strings.ProductNameShort);
      }
    }
  }
}
