using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Collections;
using System.IO;
using System.Drawing;

namespace ImageComparer
{
    /// <summary>
    /// Event types emited by comparer thread
    ///</summary>
    public enum EventType
    {
        Error,
        Compared,
        End,
        Susspend,
        Resume,
    }

    /// <summary>
    /// Compares every unordered pair of .jpg files in a folder once and reports progress, pause
    /// state and the matches through owningWorker, which may be null.
    /// </summary>
    public class Comparer
    {
        /// <summary>
        /// Worker thread object
        /// </summary>
        public BackgroundWorker owningWorker;

        /// <summary>
        /// Folder/Directory path
        /// </summary>
        private string folderPath;

        /// <summary>
        /// Specifies if subfolders are included in image comparison
        /// </summary>
        private bool includeSubFolders;

        /// <summary>
        /// List<String> of first images path
        /// </summary>
        public List<string> imagesPaths1;

        /// <summary>
        /// List<String> of second images path
        /// </summary>
        public List<string> imagesPaths2;

        /// <summary>
        /// Dictionary<String, string> of similar images path
        /// </summary>
        public Dictionary<string, string> similarImagesPaths;

        /// <summary>
        /// Images 1 compared count
        /// </summary>
        private int comparedCount;

        /// <summary>
        /// Images 2 compared count
        /// </summary>
        private int comparedCount2;

        /// <summary>
        /// Image 1 already compared list
        /// </summary>
        private List<string> imagesPaths1Compared;

        /// <summary>
        /// Specifies if pixels or bytes is used in comparison 
        /// </summary>
        private bool pixelsOrBytes;

        /// <summary>
        /// Pauses currently running comparison 
        /// </summary>
        private bool susspend;

        /// <summary>
        /// Initilazes comparer
        /// </summary>
        /// <param name="inFolderPath">Specifies directory path</param>
        /// <param name="inIncludeSubFolders">Specifies if subfolders are included in comparison</param>
        /// <param name="inPixelsOrBytes">Specifies if Pixels or Bytes are used in comparison</param>
        public Comparer(string inFolderPath, bool inIncludeSubFolders, bool inPixelsOrBytes)
        {
            folderPath = inFolderPath;
            includeSubFolders = inIncludeSubFolders;
            comparedCount = 0;
            comparedCount2 = 0;
            similarImagesPaths = new Dictionary<string, string>();
            pixelsOrBytes = inPixelsOrBytes;
        }

        public void Susspend()
        {
            susspend = true;
        }

        public void Resume()
        {
            susspend = false;
        }

        /// <summary>
        /// Starts comparing images
        /// </summary>
        public void StartCompare()
        {
            try
            {
                // EndsWith is case sensitive, so only names ending exactly in lower-case ".jpg"
                // are kept.
                imagesPaths1 = includeSubFolders ? Directory.GetFiles(folderPath, "*.*", SearchOption.AllDirectories).Where(f => f.EndsWith(".jpg")).ToList() :
                    Directory.GetFiles(folderPath, "*.*", SearchOption.TopDirectoryOnly).Where(f => f.EndsWith(".jpg")).ToList<string>();
                // An empty result leaves the method through the catch below as an Error event,
                // never as End.
                if (imagesPaths1.Count == 0) throw new Exception("No images found !");
                imagesPaths2 = new List<string>();
                imagesPaths2.AddRange(imagesPaths1);
                imagesPaths1Compared = new List<string>();
                comparedCount = 0;
                // ToList iterates a copy of the path list.
                imagesPaths1.ToList().ForEach(_p1 =>
                {
                    comparedCount++;
                    imagesPaths1Compared.Add(_p1);
                    comparedCount2 = 0;
                    // Except drops _p1 and every earlier outer file, so each unordered pair is
                    // compared once and never against itself; for 4 files that is 3+2+1 = 6
                    // comparisons.
                    imagesPaths2.Except(imagesPaths1Compared).ToList().ForEach(_p2 =>
                        {
                            // A pause takes effect only between pairs; while paused, progress 0
                            // with a Susspend event is reported about once a second.
                            while(susspend)
                            {
                                Thread.Sleep(1000);
                                if (owningWorker != null)
                                    owningWorker.ReportProgress(0, new ImageComparerEventArgs(imagesPaths1.Count, comparedCount, EventType.Susspend));
                            }

                            comparedCount2++;
                            // A file already stored as a key is skipped on both sides, but one
                            // stored only as a value can still become a key later; the check runs
                            // before Compare so skipped pairs cost no I/O.
                            if (!similarImagesPaths.ContainsKey(_p1) && !similarImagesPaths.ContainsKey(_p2) && Compare(_p1, _p2))
                                similarImagesPaths.Add(_p1, _p2);
                            // The percentage covers only the current inner pass, e.g. the 3rd of 4
                            // remaining files gives 75; the last outer file has no partners and
                            // reports nothing here.
                            if (owningWorker != null)
                                owningWorker.ReportProgress(Convert.ToInt16((Convert.ToDecimal(comparedCount2) / Convert.ToDecimal(imagesPaths2.Except(imagesPaths1Compared).ToList().Count)) * 100),
                                    new ImageComparerEventArgs(imagesPaths1.Count, comparedCount, EventType.Compared));
                        });
                });
                // End is sent only when every pair finished without an exception and carries all
                // matches found.
                if (owningWorker != null)
                    owningWorker.ReportProgress(100, new ImageComparerEventArgs(imagesPaths1.Count, comparedCount, similarImagesPaths, EventType.End));
            }
            catch(Exception e)
            {
                if (owningWorker != null)
                    owningWorker.ReportProgress(0, new ImageComparerEventArgs(e, EventType.Error));
            }
        }

        /// <summary>
        /// Compares two images
        /// </summary>
        /// <param name="inImage1Path">First image path</param>
        /// <param name="inImage2Path">Second image path</param>
        /// <returns>True if images are the same, False if else</returns>
        private bool Compare(string inImage1Path, string inImage2Path) 
        {
            // False selects byte comparison, true selects pixel comparison.
            if (!pixelsOrBytes) return CompareBytes(inImage1Path, inImage2Path);
            return ComparePixels(inImage1Path, inImage2Path);
        }

        /// <summary>
        /// Compares images using pixels
        /// </summary>
        /// <param name="inImage1Path">First image path</param>
        /// <param name="inImage2Path">Second image path</param>
        /// <returns>True if images are the same, False if else</returns>
        private bool ComparePixels(string inImage1Path, string inImage2Path)
        {
            Bitmap _image1 = null; Bitmap _image2 = null;
            System.Drawing.Image image1 = null; System.Drawing.Image image2 = null;
            try
            {
                image1 = System.Drawing.Image.FromFile(inImage1Path);
                image2 = System.Drawing.Image.FromFile(inImage2Path);
                // Images of different size are unequal without reading any pixel.
                if (image1.Width.Equals(image2.Width) && image1.Height.Equals(image2.Height))
                {
                    // Comparison runs on Bitmap copies; all four objects are disposed in finally,
                    // even on an early return.
                    _image1 = new Bitmap(image1);
                    _image2 = new Bitmap(image2);
                    for (int x = 0; x < _image1.Width; x++)
                    {
                        for (int y = 0; y < _image1.Height; y++)
                        {
                            if (!_image1.GetPixel(x, y).Equals(_image2.GetPixel(x, y))) return false;
                        }
                    }
                }
                else
                    return false;
            }
            catch(Exception e)
            {
                StringBuilder error = new StringBuilder();
                // A null image here means FromFile failed for that path, so the message lists only
                // the files that could not be opened.
                if (image1 == null || image2 == null)
                {
                    error.AppendLine("Can't open image:");
                    if (image1 == null) error.AppendLine(inImage1Path);
                    if (image2 == null) error.AppendLine(inImage2Path);
                    error.AppendLine(e.Message);
                    throw new Exception(error.ToString());
                }
                else
                    throw e;
            }
            finally
            {
                if (image1 != null) image1.Dispose();
                if (image2 != null) image2.Dispose();
                if (_image1 != null) _image1.Dispose();
                if (_image2 != null) _image2.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Compares images using bytes
        /// </summary>
        /// <param name="inImage1Path">First image path</param>
        /// <param name="inImage2Path">Second image path</param>
        /// <returns>True if images are the same, False if else</returns>
        private bool CompareBytes(string inImage1Path, string inImage2Path)
        {
            // FileMode.Open throws if either file is missing, and the exception propagates to
            // StartCompare.
            using (FileStream image1 = new FileStream(inImage1Path, FileMode.Open, FileAccess.Read))
            using (FileStream image2 = new FileStream(inImage2Path, FileMode.Open, FileAccess.Read))
            {
                // Files of different length are unequal without reading their contents.
                if (image1.Length.Equals(image2.Length))
                {
                    byte[] image1Bytes = new byte[image1.Length];
                    byte[] image2Bytes = new byte[image1.Length];
                    // Convert.ToInt32 throws OverflowException for files over int.MaxValue bytes,
                    // which reaches StartCompare's catch as an Error event.
                    image1.Read(image1Bytes, 0, Convert.ToInt32(image1.Length));
                    image2.Read(image2Bytes, 0, Convert.ToInt32(image1.Length));
                    for (int i = 0; i < image1Bytes.Length; i++)
                    {
                        if (image1Bytes[i].CompareTo(image2Bytes[i]) != 0)
                            return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

    }
}
