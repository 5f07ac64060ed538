/*
 * Runs end-to-end tests of the image comparison form. Each test builds a fresh temporary folder of
 * small JPEG files, then queues its body onto one shared STA thread, which shows a new FormMain
 * and drives it by clicks and property changes. Waiting is done by pumping the message loop on
 * that same thread, polling until the status label or buttons show that a background run has
 * finished. Modal message boxes and folder dialogs are closed by a WinForms timer that ticks
 * inside their nested message loop. Private members are reached through reflection where no public
 * route exists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ImageComparer.Tests
{
    /// <summary>
    /// Drives FormMain and its Comparer as Program joins them, on a UI thread of its own with the
    /// form's message loop pumped by the test.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own folder under the temp directory, since xUnit creates a
        /// new class instance per test.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "ImageComparerTests", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Set by OnUiThread on the UI thread and read by the helpers, so it holds a live form only
        /// while a test body runs.
        /// </summary>
        private FormMain form;

        public FormMainTests()
        {
            // a.jpg and b.jpg are byte-identical, d.jpg has a's pixels and a comment segment
            // more, c.jpg is another picture and sub/e.jpg a byte copy of it.
            Directory.CreateDirectory(Path.Combine(root, "sub"));
            byte[] a = Jpeg(Color.Red);
            File.WriteAllBytes(Path.Combine(root, "a.jpg"), a);
            File.WriteAllBytes(Path.Combine(root, "b.jpg"), a);
            File.WriteAllBytes(Path.Combine(root, "c.jpg"), Jpeg(Color.Blue));
            // The extra segment goes right after the first two bytes of a, so the file's bytes
            // differ from a's while the decoded pixels are expected to match.
            File.WriteAllBytes(Path.Combine(root, "d.jpg"), a.Take(2).Concat(new byte[] { 0xFF, 0xFE, 0, 4, 104, 105 }).Concat(a.Skip(2)).ToArray());
            File.Copy(Path.Combine(root, "c.jpg"), Path.Combine(root, "sub", "e.jpg"));
        }

        public void Dispose()
        {
            // Recursive, so the sub folder and any files a test adds, such as the log or bad.jpg,
            // are removed too.
            Directory.Delete(root, true);
        }

        [Fact]
        public void StartShowsLogoIconReadyAndNoDelete()
        {
            OnUiThread(() =>
            {
                // The header picture must carry the 324 by 53 logo bitmap and the form a 32 by 32
                // icon; delete stays disabled until a run finds pairs.
                Assert.Equal(new Size(324, 53), Find<PictureBox>("pictureBox3").Image.Size);
                Assert.Equal(new Size(32, 32), form.Icon.Size);
                Assert.Equal("Ready", form.toolStripStatusLabel3.Text);
                Assert.False(form.buttonDelete.Enabled);
            });
        }

        [Fact]
        public void LoadPutsTheChosenFolderIntoThePathBox()
        {
            OnUiThread(() =>
            {
                // The answer is set up before the click, because PerformClick blocks in the
                // dialog's modal loop until the timer closes it.
                Answer(f =>
                {
                    // The folder dialog's form knows the FolderBrowserDialog that shows it.
                    if (f.GetType().Name != "DialogForm") return false;
                    ((FolderBrowserDialog)f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).SelectedPath = root;
                    // Setting DialogResult ends the modal loop, so the dialog returns OK with the
                    // path set just above.
                    f.DialogResult = DialogResult.OK;
                    return true;
                });
                form.buttonPath.PerformClick();
                Assert.Equal(root, form.textBox1.Text);
            });
        }

        [Fact]
        public void CompareByBytesPairsByteIdenticalFiles()
        {
            OnUiThread(() =>
            {
                // A file that another program has open for reading is still compared; an error box
                // is closed so that the asserts below report it.
                AnswerBox("OK");
                // The read handle stays open for the whole run and is released only after
                // CompareAndWait returns.
                using (File.OpenRead(Path.Combine(root, "a.jpg")))
                    CompareAndWait(root);
                // Among the four top-level files only a and b are byte-identical, so they form the
                // single pair; d differs by its extra segment, and sub is not searched.
                Assert.Equal(new[] { "a.jpg", "b.jpg" }, PairedNames().OrderBy(n => n));
                Assert.Equal("4 images compared. Found 1 similar images.", form.toolStripStatusLabel3.Text);
                Assert.True(form.buttonDelete.Enabled);

                // Sub alone holds only e.jpg, so there is nothing to pair and the lists from the
                // previous run are cleared.
                CompareAndWait(Path.Combine(root, "sub"));
                Assert.Equal("1 images compared. All images are different.", form.toolStripStatusLabel3.Text);
                Assert.Empty(form.checkedListBoxFiles.Items);
            });
        }

        [Fact]
        public void CompareByPixelsAlsoPairsEqualPixelsWithOtherBytes()
        {
            OnUiThread(() =>
            {
                // The mode is switched before the run, so d.jpg pairs through equal pixels while
                // c, filled with another colour, stays out.
                Find<RadioButton>("radioButtonPixels").Checked = true;
                CompareAndWait(root);
                List<string> paired = PairedNames().ToList();
                Assert.Contains("d.jpg", paired);
                Assert.DoesNotContain("c.jpg", paired);
            });
        }

        [Fact]
        public void IncludeSubfoldersFindsTheCopyInTheSubfolder()
        {
            OnUiThread(() =>
            {
                // With subfolders on, e.jpg, a byte copy of c.jpg, is counted: five images and two
                // pairs, a with b and c with e.
                form.checkBox1.Checked = true;
                CompareAndWait(root);
                Assert.Contains("e.jpg", PairedNames());
                Assert.Equal("5 images compared. Found 2 similar images.", form.toolStripStatusLabel3.Text);
            });
        }

        [Fact]
        public void SuspendStopsTheRunAndResumeLetsItFinish()
        {
            OnUiThread(() =>
            {
                // The worker waits at a gate before the form's DoWork, so Suspend is clicked
                // before the first pair whatever the machine's speed.
                BackgroundWorker worker = (BackgroundWorker)typeof(FormMain).GetField("backgroundWorker1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                // Delegates compare equal by target and method, so this freshly made delegate
                // removes the form's own handler; it is added back after the gate so that it runs
                // second.
                DoWorkEventHandler doWork = (DoWorkEventHandler)Delegate.CreateDelegate(typeof(DoWorkEventHandler), form, typeof(FormMain).GetMethod("DoWork", BindingFlags.NonPublic | BindingFlags.Instance));
                ManualResetEvent gate = new ManualResetEvent(false);
                worker.DoWork -= doWork;
                worker.DoWork += (s, e) => gate.WaitOne();
                worker.DoWork += doWork;

                form.textBox1.Text = root;
                form.buttonCompare.PerformClick();
                Button suspendResume = Find<Button>("buttonSusspendResume");
                Assert.True(suspendResume.Visible);
                // Suspend is clicked while the worker still waits at the gate, so the suspension
                // is in place before any work starts.
                suspendResume.PerformClick();
                Assert.Equal("Resume", suspendResume.Text);
                gate.Set();
                PumpUntil(() => form.toolStripStatusLabel3.Text == "Susspended");
                // The extra 1.5 seconds of pumping checks that the run stays suspended rather than
                // merely passing through that status.
                Pump(1500);
                Assert.Equal("Susspended", form.toolStripStatusLabel3.Text);
                Assert.False(form.buttonCompare.Enabled);
                Assert.Empty(form.checkedListBoxFiles.Items);

                // Resuming must let the run finish with the same result as an undisturbed one,
                // after which the button hides again.
                suspendResume.PerformClick();
                Assert.Equal("Susspend", suspendResume.Text);
                PumpUntil(() => form.buttonCompare.Enabled);
                Assert.Equal("4 images compared. Found 1 similar images.", form.toolStripStatusLabel3.Text);
                Assert.False(suspendResume.Visible);
            });
        }

        [Fact]
        public void SelectingARowSelectsThePairAndShowsBothImages()
        {
            OnUiThread(() =>
            {
                form.checkBox1.Checked = true;
                CompareAndWait(root);
                // With subfolders on there are two pairs, so row 1 exists; choosing a row in
                // either list must select the same row in the other.
                form.checkedListBoxSimilarFiles.SelectedIndex = 1;
                Assert.Equal(1, form.checkedListBoxFiles.SelectedIndex);
                form.checkedListBoxFiles.SelectedIndex = 0;
                Assert.Equal(0, form.checkedListBoxSimilarFiles.SelectedIndex);
                // The images may appear only after the selection change has been handled, so the
                // test pumps until both boxes have one.
                PumpUntil(() => Find<PictureBox>("pictureBox1").Image != null && Find<PictureBox>("pictureBox2").Image != null);

                // No selected row leaves no picture in either box.
                form.checkedListBoxFiles.SelectedIndex = -1;
                Assert.Null(Find<PictureBox>("pictureBox1").Image);
                Assert.Null(Find<PictureBox>("pictureBox2").Image);
            });
        }

        [Fact]
        public void SelectAllAndUnselectAllTickTheListTheMenuWasOpenedOn()
        {
            OnUiThread(() =>
            {
                form.checkBox1.Checked = true;
                CompareAndWait(root);
                // Both lists are driven through this one menu, read from the files list; what it
                // ticks depends on the list it was opened on.
                ContextMenuStrip menu = form.checkedListBoxFiles.ContextMenuStrip;
                OpenContextMenu(form.checkedListBoxSimilarFiles);
                menu.Items[0].PerformClick();
                menu.Close();
                // Select all on the similar list ticks its two rows and leaves the files list
                // untouched.
                Assert.Equal(2, form.checkedListBoxSimilarFiles.CheckedItems.Count);
                Assert.Empty(form.checkedListBoxFiles.CheckedItems);

                OpenContextMenu(form.checkedListBoxFiles);
                menu.Items[0].PerformClick();
                Assert.Equal(2, form.checkedListBoxFiles.CheckedItems.Count);
                // Unselect all clears only the files list; the similar list keeps the ticks from
                // the first opening.
                menu.Items[1].PerformClick();
                menu.Close();
                Assert.Empty(form.checkedListBoxFiles.CheckedItems);
                Assert.Equal(2, form.checkedListBoxSimilarFiles.CheckedItems.Count);
            });
        }

        [Fact]
        public void DeleteRemovesTheTickedFilesOnlyAfterYes()
        {
            OnUiThread(() =>
            {
                CompareAndWait(root);
                // Without subfolders the only pair is a and b, so the similar list has one row,
                // and its text is a path that File.Exists can check.
                string ticked = (string)form.checkedListBoxSimilarFiles.Items[0];
                form.checkedListBoxSimilarFiles.SetItemChecked(0, true);

                // The form must ask once and, on No, leave both the file and the row in place.
                List<string> texts = AnswerBox("No");
                form.buttonDelete.PerformClick();
                Assert.Equal(new[] { "Delete selected images ?" }, texts);
                Assert.True(File.Exists(ticked));
                Assert.Single(form.checkedListBoxFiles.Items);

                AnswerBox("Yes");
                form.buttonDelete.PerformClick();
                Assert.False(File.Exists(ticked));
                // Four files stood at the top of root; with one deleted, three remain, since
                // GetFiles does not look into sub.
                Assert.Equal(3, Directory.GetFiles(root).Length);
                Assert.Empty(form.checkedListBoxFiles.Items);
                Assert.Empty(form.checkedListBoxSimilarFiles.Items);
            });
        }

        [Fact]
        public void ErrorsComeBackAsMessageBoxesAndTheFormCanCompareAgain()
        {
            OnUiThread(() =>
            {
                List<string> texts = AnswerBox("OK");
                // With the path box empty, no run starts and compare stays enabled.
                form.buttonCompare.PerformClick();
                Assert.Equal(new[] { "Please specify folder path." }, texts);
                Assert.True(form.buttonCompare.Enabled);

                string empty = Path.Combine(root, "empty");
                Directory.CreateDirectory(empty);
                texts = AnswerBox("OK");
                // A folder without images must end the run with a box and an Error status, and the
                // next run on root must still succeed.
                CompareAndWait(empty);
                Assert.Equal(new[] { "No images found !" }, texts);
                Assert.Equal("Error", form.toolStripStatusLabel3.Text);

                CompareAndWait(root);
                Assert.Equal("4 images compared. Found 1 similar images.", form.toolStripStatusLabel3.Text);

                string bad = Path.Combine(root, "sub", "bad.jpg");
                File.WriteAllText(bad, "not an image");
                // bad.jpg holds plain text; the run on sub uses pixel mode, and the box must name
                // that file.
                Find<RadioButton>("radioButtonPixels").Checked = true;
                texts = AnswerBox("OK");
                CompareAndWait(Path.Combine(root, "sub"));
                Assert.StartsWith("Can't open image:", Assert.Single(texts));
                Assert.Contains(bad, texts[0]);
                Assert.Equal("Error", form.toolStripStatusLabel3.Text);
            });
        }

        [Fact]
        public void ClickingTheLogoHandsItsAddressToTheOpenerAndKeepsTheFormOpen()
        {
            string log = Path.Combine(root, "xdg-open.log");
            string stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("XDG_OPEN_LOG", log);
            // The stubs folder, four levels above the test output folder, goes first on PATH so
            // the opener started by the click is looked up there; XDG_OPEN_LOG names the file the
            // test then reads.
            Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + path);
            try
            {
                OnUiThread(() =>
                {
                    // OnClick is protected and PictureBox has no PerformClick, so the click is
                    // raised through reflection.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<PictureBox>("pictureBox3"), new object[] { EventArgs.Empty });
                    // The opener runs as another process, so the test polls until the log file
                    // exists and holds the expected address line.
                    PumpUntil(() => File.Exists(log) && File.ReadAllLines(log).Contains("http://pl.pokerstrategy.com/#REFERRAL_ID"));
                    Assert.True(form.Visible);
                });
            }
            finally
            {
                // PATH and the log variable are process-wide, so they are restored even when the
                // test fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("XDG_OPEN_LOG", null);
            }
        }

        /// <summary>
        /// Mono's WinForms posts every worker report to the first thread that made a control, so
        /// all tests run on one STA thread.
        /// </summary>
        private static readonly BlockingCollection<Action> uiQueue = StartUiThread();

        private static BlockingCollection<Action> StartUiThread()
        {
            BlockingCollection<Action> queue = new BlockingCollection<Action>();
            Thread thread = new Thread(() =>
            {
                // The context is set before any control is made, so BackgroundWorker events from
                // runs started on this thread are posted back to it.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                // The loop lives as long as the process and runs queued test bodies one at a time,
                // so no two tests touch forms at once.
                foreach (Action action in queue.GetConsumingEnumerable()) action();
            });
            // A background thread does not keep the test process alive after the runner ends.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return queue;
        }

        /// <summary>
        /// Runs the test on the UI thread after showing a FormMain, and rethrows its failure.
        /// </summary>
        private void OnUiThread(Action test)
        {
            Exception failure = null;
            ManualResetEvent done = new ManualResetEvent(false);
            uiQueue.Add(() =>
            {
                try
                {
                    // Each test gets a new form that is disposed at its end, so no state carries
                    // over; Pump(100) lets the form load and paint before the body runs.
                    using (form = new FormMain())
                    {
                        form.Show();
                        Pump(100);
                        test();
                    }
                }
                catch (Exception e)
                {
                    // The failure is caught here because an exception thrown out of the action
                    // would end the shared UI thread and leave done unset, hanging the waiting
                    // test.
                    failure = e;
                }
                done.Set();
            });
            done.WaitOne();
            // Wrapping keeps the original exception, with its UI-thread stack trace, as the inner
            // exception.
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        private void CompareAndWait(string folder)
        {
            form.textBox1.Text = folder;
            form.buttonCompare.PerformClick();
            // The click must disable compare at once; otherwise the wait below could see the state
            // from before the run and return early.
            Assert.False(form.buttonCompare.Enabled);
            // The run is over when the worker's completion has hidden the Suspend button again.
            PumpUntil(() => form.buttonCompare.Enabled && !Find<Button>("buttonSusspendResume").Visible);
        }

        /// <summary>
        /// Closes each message box that opens with the button of that text, collecting the boxes'
        /// texts.
        /// </summary>
        private List<string> AnswerBox(string button)
        {
            List<string> texts = new List<string>();
            Answer(f =>
            {
                // Only the message box form type of the WinForms implementation in use is
                // answered; other forms return false and are left for a later tick.
                if (f.GetType().Name != "MessageBoxForm") return false;
                // The box's text is read from a private field, since the form exposes no public
                // one.
                texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                // Button captions may carry & accelerator marks, which are stripped before
                // matching; First throws if no button has that caption.
                f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
                return true;
            });
            // The list fills later, when the timer answers, so callers read it only after the
            // action that opens the box has returned.
            return texts;
        }

        /// <summary>
        /// Starts a timer that hands each other open form to answer until it answers one.
        /// </summary>
        private void Answer(Func<Form, bool> answer)
        {
            // A WinForms timer ticks on the UI thread and keeps ticking inside a modal dialog's
            // nested loop, which is how a box opened by a blocking click gets answered.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a snapshot because answering a form closes it and changes
                // OpenForms; the main form is skipped.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    if (answer(f)) timer.Stop();
            };
            // A timer that never answered, such as one left waiting for an error box that did not
            // appear, is disposed along with the form at the end of the test.
            form.Disposed += (s, e) => timer.Dispose();
            timer.Start();
        }

        /// <summary>
        /// Sends the list the message that a right click or the menu key sends.
        /// </summary>
        private static void OpenContextMenu(Control list)
        {
            Message contextMenu = Message.Create(list.Handle, 0x7B, list.Handle, new IntPtr(-1));
            // WndProc is protected, so the message is delivered through reflection, as if the
            // window system had sent it.
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { contextMenu });
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches all nested controls by name; Single throws unless exactly one control has
            // that name.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The file names in both lists.
        /// </summary>
        private IEnumerable<string> PairedNames()
        {
            // Only file names are kept, so the assertions do not depend on the temp folder's path.
            return form.checkedListBoxFiles.Items.Cast<string>().Concat(form.checkedListBoxSimilarFiles.Items.Cast<string>()).Select(Path.GetFileName);
        }

        private static void PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                // Fails the test after two minutes instead of hanging the whole test run.
                Assert.True(watch.Elapsed < TimeSpan.FromMinutes(2), "timed out");
                Pump(20);
            }
        }

        private static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // The do-while pumps at least once, even for zero milliseconds, and the sleep keeps
            // the loop from spinning.
            do
            {
                Application.DoEvents();
                Thread.Sleep(10);
            } while (watch.ElapsedMilliseconds < milliseconds);
        }

        private static byte[] Jpeg(Color color)
        {
            using (Bitmap bitmap = new Bitmap(16, 16))
            using (MemoryStream stream = new MemoryStream())
            {
                // The Graphics is disposed before Save, so the saved image is a finished 16 by 16
                // fill of one colour.
                using (Graphics graphics = Graphics.FromImage(bitmap)) graphics.Clear(color);
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}
