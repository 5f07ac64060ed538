/*
 * Runs a folder-based image comparison from the main window. The chosen path, the subfolder flag
 * and the pixel-or-byte mode build a Comparer, which runs on backgroundWorker1 through DoWork.
 * Progress, end, error and suspend states come back through ProgressChanged, whose UserState is
 * read as ImageComparerEventArgs. An End report fills the two checked lists pairwise, so row i of
 * one list and row i of the other form a matched pair. While a run is active the input controls
 * stay locked, and RunWorkerCompleted or Error unlocks them. Selecting a row shows both images of
 * its pair, and Delete removes checked files from disk.
 */
using System;
using System.Linq;
using System.IO;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace ImageComparer
{
    //! \brief ImageComparer main form :-)
    public partial class FormMain : Form
    {
        //! Constructor.
        public FormMain()
        {
            // InitializeComponent must run first, because every control used below is created
            // there. Delete starts disabled until a comparison has run.
            InitializeComponent();
            this.buttonDelete.Enabled = false;
            this.toolStripStatusLabel3.Text = "Ready";
        }

        //! Event on Browse directory button clicked.
        private void buttonPath_Click(object sender, EventArgs e)
        {
            try
            {
                // A new dialog is created on each click rather than using the designer's
                // folderBrowserDialog1. Cancelling leaves the text box unchanged.
                FolderBrowserDialog fbDialog = new FolderBrowserDialog();
                if (fbDialog.ShowDialog() == DialogResult.OK)
                    this.textBox1.Text = fbDialog.SelectedPath;
            }
            catch (Exception exc)
            {
                // Any exception while browsing is shown with its stack trace, so it does not
                // escape the click handler.
                MessageBox.Show(this, exc.Message + Environment.NewLine + Environment.NewLine + exc.StackTrace, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        //! Calls comparer class to compare pictures. Starts backgroundWorker.
        private void buttonCompare_Click(object sender, EventArgs e)
        {
            // Only an empty path is rejected here; any other text goes to Comparer as it stands.
            if (this.textBox1.Text != String.Empty)
            {
                // Inputs that shape the run are locked while the worker runs, and
                // RunWorkerCompleted or Error re-enables them.
                this.buttonCompare.Enabled = false;
                this.buttonDelete.Enabled = false;
                this.buttonPath.Enabled = false;
                this.groupBox1.Enabled = false;
                this.checkBox1.Enabled = false;
                this.buttonSusspendResume.Visible = true;
                // The button text also serves as the suspend/resume state that
                // buttonSusspendResume_Click tests, so it must match that exact string.
                this.buttonSusspendResume.Text = "Susspend";
                this.checkedListBoxFiles.Items.Clear();
                this.checkedListBoxSimilarFiles.Items.Clear();
                this.toolStripStatusLabel3.Text = "Comparing...";
                this.Cursor = Cursors.WaitCursor;

                this.checkedListBoxFiles.Items.Clear();
                this.checkedListBoxSimilarFiles.Items.Clear();

                // Each run gets a fresh Comparer. The third argument is true only when Pixels is
                // chosen, and false means byte comparison.
                this.comparer = new Comparer(this.textBox1.Text, this.checkBox1.Checked, this.radioButtonPixels.Checked);
                this.comparer.owningWorker = this.backgroundWorker1;

                // Progress reporting has to be enabled before RunWorkerAsync, because
                // BackgroundWorker.ReportProgress throws when WorkerReportsProgress is false.
                this.backgroundWorker1.WorkerReportsProgress = true;
                this.backgroundWorker1.WorkerSupportsCancellation = true;
                // The comparer is passed as the worker argument, and DoWork reads it back from
                // e.Argument on the worker thread.
                this.backgroundWorker1.RunWorkerAsync(this.comparer);
            }
            else
            {
                MessageBox.Show(this, "Please specify folder path.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        //! Main thread error event.
        private void comparer_errorEvent(object sender, EventArgs e)
        {
            // Passes the arguments on to Error, which reads the exception they carry.
            this.Error(e as ImageComparerEventArgs);
        }

        //! Galleries selected element changed. Event.
        private void OnSelect1(object sender, EventArgs e)
        {
            // Keeps both lists on the same row index so the two picture boxes show one matched
            // pair. Assigning SelectedIndex here raises OnSelect2 in turn.
            this.checkedListBoxSimilarFiles.SelectedIndex = this.checkedListBoxFiles.SelectedIndex;
            this.LoadImages();
        }

        //! Galleries selected element changed. Event.
        private void OnSelect2(object sender, EventArgs e)
        {
            // Mirrors OnSelect1 for a selection made in the similar-files list.
            this.checkedListBoxFiles.SelectedIndex = this.checkedListBoxSimilarFiles.SelectedIndex;
            this.LoadImages();
        }

        //! Pictures in both galleries were chosen, so unsure to load images.
        private void LoadImages()
        {
            // An empty selection gives null here, which clears that box's picture.
            this.pictureBox1.ImageLocation = this.checkedListBoxFiles.SelectedItem as string;
            // ImageLocation loads the image from the path string. WaitOnLoad, set in the designer,
            // makes that load synchronous.
            this.pictureBox2.ImageLocation = this.checkedListBoxSimilarFiles.SelectedItem as string;
        }

        //! Delete button clicked. Deletes all checked items.
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // A single confirmation covers the checked items in both lists.
            DialogResult dialogResult = MessageBox.Show(this, "Delete selected images ?", "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (dialogResult == DialogResult.Yes)
            {
                // Checked paths are copied to a list before deleting. A path checked in both lists
                // causes no error the second time, because File.Delete does not throw for a file
                // that no longer exists.
                this.checkedListBoxFiles.CheckedItems.OfType<String>().ToList().ForEach(_f => File.Delete(_f));
                this.checkedListBoxSimilarFiles.CheckedItems.OfType<String>().ToList().ForEach(_f => File.Delete(_f));
                
                // Both lists are cleared together, which keeps row i of one list paired with row i
                // of the other. A new comparison is needed to fill them again.
                this.checkedListBoxFiles.Items.Clear();
                this.checkedListBoxSimilarFiles.Items.Clear();
                this.pictureBox1.Image = null;
                this.pictureBox2.Image = null;
                this.toolStripStatusLabel3.Text = "Ready";
                this.buttonSusspendResume.Visible = false;
            }
        }

        //! Logic on Erorr
        private void Error(ImageComparerEventArgs args)
        {
            // Requests cancellation of the worker, clears the comparer's collections, then unlocks
            // the inputs so that another run can start.
            this.backgroundWorker1.CancelAsync();
            this.Cursor = Cursors.Default;

            // The collections are cleared only when all three exist.
            if (comparer.imagesPaths1 != null && comparer.imagesPaths2 != null && comparer.similarImagesPaths != null)
            {
                comparer.imagesPaths1.Clear();
                comparer.imagesPaths2.Clear();
                comparer.similarImagesPaths.Clear();
            }
            this.backgroundWorker1.Dispose();

            this.buttonCompare.Enabled = true;
            this.buttonDelete.Enabled = true;
            this.buttonPath.Enabled = true;
            this.groupBox1.Enabled = true;
            this.checkBox1.Enabled = true;
            this.toolStripStatusLabel3.Text = "Error";

            this.buttonSusspendResume.Visible = true;

            // Only the exception message is shown here, whereas buttonPath_Click also shows the
            // stack trace.
            MessageBox.Show(this, args.exception.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        //! Show the propper special cursor :-)
        private void OnHover(object sender, EventArgs e)
        {
            // waitCursor tells backgroundWorker1_ProgressChanged which cursor to set on each
            // report, so the hand over the logo survives while a run is active.
            this.Cursor = Cursors.Hand;
            this.waitCursor = false;
        }

        //! Leave the special cursor. Now ordinary wait cursor is showed.
        private void OnLeave(object sender, EventArgs e)
        {
            // With waitCursor true again, the next progress report switches back to the wait
            // cursor.
            this.Cursor = Cursors.Default;
            this.waitCursor = true;
        }

        //! PS logo was clicked. Execute new url.
        private void OnClick(object sender, EventArgs e)
        {
            string address = "http://pl.pokerstrategy.com/#REFERRAL_ID";
            try
            {
                // Hands the address to Process.Start, which opens it with the system's default
                // handler.
                Process.Start(address);
            }
            catch (Win32Exception)
            {
                // Some Mono releases never hand an address to the desktop's opener, so hand it on here.
                Process.Start("xdg-open", address);
            }
        }

        //! BackgroundWorker1 DoWork event. Starts comparison.
        private void DoWork(object sender, DoWorkEventArgs e)
        {
            (e.Argument as Comparer).StartCompare();
        }

        //! Implements ProgressChange event handler.
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The cursor is set again on every report because the hover handlers may have changed
            // it. waitCursor chooses between the wait cursor and the hand.
            if (waitCursor) { this.Cursor = Cursors.WaitCursor; }
            else { this.Cursor = Cursors.Hand; }

            // A report whose UserState is not ImageComparerEventArgs gives null here and matches
            // none of the branches below.
            ImageComparerEventArgs _e = e.UserState as ImageComparerEventArgs;

            if (_e != null && _e.eventType == EventType.Compared)
            {
                // The overall percentage is truncated. For example, 7 of 9 gives 77.77…, shown as
                // 77 %, next to the worker's percentage for the current image.
                this.toolStripStatusLabel3.Text = "Compared: " + _e.comparedCount.ToString() + " of " + _e.filesCount.ToString() + " ( "
                    + ((int)((Convert.ToDecimal(_e.comparedCount) / Convert.ToDecimal(_e.filesCount)) * 100)).ToString() + " % ).  Current image progress: " + e.ProgressPercentage.ToString() + " %";
            }

            if (_e != null && _e.eventType == EventType.End)
            {
                // The number of similar images is the number of dictionary pairs, and the text is
                // replaced when that number is zero.
                this.toolStripStatusLabel3.Text = _e.filesCount.ToString() + " images compared. Found " + _e.similarImagesPaths.Count.ToString() + " similar images.";
                if (_e.similarImagesPaths.Count == 0)
                {
                    this.toolStripStatusLabel3.Text = _e.filesCount.ToString() + " images compared. All images are different.";
                }

                // Each key goes to the left list and its value to the right list in the same
                // order, so matching rows form a pair. Because keys are unique, each key appears
                // in only one pair.
                _e.similarImagesPaths.ToList().ForEach(_kv =>
                {
                    this.checkedListBoxFiles.Items.Add(_kv.Key);
                    this.checkedListBoxSimilarFiles.Items.Add(_kv.Value);
                });
            }

            if (_e != null && _e.eventType == EventType.Error)
            {
                // An error reported through progress gets the same handling as
                // comparer_errorEvent.
                this.Error(_e);
            }


            if (_e != null && _e.eventType == EventType.Susspend)
            {
                // While the run is suspended the default cursor is set; the next Compared report
                // restores the wait or hand cursor.
                this.toolStripStatusLabel3.Text = "Susspended";
                this.Cursor = Cursors.Default;
            }
        }

        //! BackGround Worker is no longer used. Dispose many thinks.
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs on the UI thread after DoWork returns, however the run ended. The result
            // in e is not read here.
            this.Cursor = Cursors.Default;

            // Same cleanup as Error. The pairs already added to the lists stay visible.
            if (comparer.imagesPaths1 != null && comparer.imagesPaths2 != null && comparer.similarImagesPaths != null)
            {
                comparer.imagesPaths1.Clear();
                comparer.imagesPaths2.Clear();
                comparer.similarImagesPaths.Clear();
            }
            this.backgroundWorker1.Dispose();

            this.buttonCompare.Enabled = true;
            this.buttonDelete.Enabled = true;
            this.buttonPath.Enabled = true;
            this.groupBox1.Enabled = true;
            this.checkBox1.Enabled = true;
            // The suspend button is hidden because no run is left to suspend.
            this.buttonSusspendResume.Visible = false;
        }

        //! Suspends or resumes the working thread.
        private void buttonSusspendResume_Click(object sender, EventArgs e)
        {
            // The button's own text holds the state: while it reads Susspend the run is going, and
            // this click pauses it.
            if (this.buttonSusspendResume.Text == "Susspend")
            {
                this.buttonSusspendResume.Text = "Resume";
                this.comparer.Susspend();
            }
            else
            {
                this.buttonSusspendResume.Text = "Susspend";
                this.comparer.Resume();
            }
        }

        //! Mouse left the control.
        private void buttonSusspendResume_MouseLeave(object sender, EventArgs e)
        {
            // After the mouse leaves, the next progress report shows the wait cursor again.
            this.waitCursor = true;
        }

        //! Mouse hovers over the control.
        private void buttonSusspendResume_MouseHover(object sender, EventArgs e)
        {
            // While the mouse hovers here, progress reports show the hand instead of the wait
            // cursor.
            this.waitCursor = false;
        }

        //! Select all items in chenkedListBox.Gets the selected list based on the last one right clicked on.
        private void toolStripMenuItemSelect_Click(object sender, EventArgs e)
        {
            // selectedList holds the Name of the list on which the shared context menu last
            // opened. Any name other than checkedListBoxFiles selects the similar-files list.
            CheckedListBox cLB = (this.selectedList.Equals(this.checkedListBoxFiles.Name)) ? this.checkedListBoxFiles : this.checkedListBoxSimilarFiles;
            int size = cLB.Items.Count;
            for (int i = 0; i < size; i++)
            {
                cLB.SetItemChecked(i, true);
            }
        }

        //! Unselect all items in chenkedListBox.Gets the selected list based on the last one right clicked on.
        private void toolStripMenuItemUnselect_Click(object sender, EventArgs e)
        {
            // Same choice of list as in toolStripMenuItemSelect_Click.
            CheckedListBox cLB = (this.selectedList.Equals(this.checkedListBoxFiles.Name)) ? this.checkedListBoxFiles : this.checkedListBoxSimilarFiles;
            int size = cLB.Items.Count;
            for (int i = 0; i < size; i++)
            {
                cLB.SetItemChecked(i, false);
            }
        }

        //! Set the selected list based on the last one right clicked on.
        private void contextMenuStrip1_Opened(object sender, EventArgs e)
        {
            // One context menu serves both lists, so SourceControl tells which list it was opened
            // on. The two menu item handlers read this name.
            this.selectedList = (sender as ContextMenuStrip).SourceControl.Name;
        }
    }
}
