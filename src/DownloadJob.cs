/*
 * Downloads a set of lesson files from a web service into a temp folder beside the executable,
 * then unpacks each one in place, all inside a BackgroundWorker. Run stores the worker, clears
 * earlier jobs and asks the service for file names. For each name that stays inside the temp
 * folder and is not already on disk, it queues a DownloadJobInfo and sums the sizes. Download then
 * pulls each file in blocks, reports percent of the total through the worker and hands the
 * finished archive to extractFile. A failure deletes the partial file and raises Error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Home4English.vn.com.ralrenor.www;
using ICSharpCode.SharpZipLib.Zip;

namespace Home4English
{
    /// <summary>
    /// One queued file: its remote name, the path it is written to, its expected size and the bytes
    /// received so far. Being a struct, it is copied whenever it is passed or enumerated.
    /// </summary>
    public struct DownloadJobInfo
    {
        public string filePath;
        public string localPath;
        public long fileSize;
        public long downloadedFileSize;

        public DownloadJobInfo(string filePath, string localPath)
        {
            this.filePath = filePath;
            this.localPath = localPath;
            this.downloadedFileSize = 0;
            this.fileSize = 0;
        }

        public DownloadJobInfo(string filePath, string localPath, long fileSize)
        {
            this.filePath = filePath;
            this.localPath = localPath;
            this.fileSize = fileSize;
            this.downloadedFileSize = 0;
        }
    }

    /// <summary>
    /// Typed CollectionBase of DownloadJobInfo values; Remove matches an entry by equality of all
    /// four fields.
    /// </summary>
    public class DownloadJobList : System.Collections.CollectionBase
    {
        public void Add(DownloadJobInfo dji)
        {
            this.List.Add(dji);
        }

        public void Remove(DownloadJobInfo dji)
        {
            this.List.Remove(dji);
        }

        /// <summary>
        /// Sums the expected sizes to give the denominator for progress percent; an empty list
        /// gives zero.
        /// </summary>
        public long GetTotalJobSize()
        {
            long result = 0;
            foreach (DownloadJobInfo dji in this.List)
            {
                result += dji.fileSize;
            }
            return result;
        }
    }

    public class ErrorEventArgs : EventArgs
    {
        private string _errorMessage;

        public ErrorEventArgs(string errorMessage)
        {
            _errorMessage = errorMessage;
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
        }
    }

    public class DownloadJob
    {
        #region Fields

        private DownloadJobList jobList = new DownloadJobList();
        /// <summary>
        /// Text of the current stage, set before each zero-percent report and cleared when Run
        /// finishes.
        /// </summary>
        public string statusMessage = "";
        /// <summary>
        /// TotalJobDone counts bytes written across all jobs in one run; together with TotalJobSize
        /// it sets the percent.
        /// </summary>
        public long TotalJobSize;
        public long TotalJobDone;
        private BackgroundWorker worker;
        private DoWorkEventArgs workerEventArgs;
        private WeeklyLesson weeklyLesson;
        private string tempPath;

        #endregion Fields

        #region Events

        public event EventHandler Error;

        /// <summary>
        /// Raises Error only when a handler is attached; an empty message is replaced by a fixed
        /// warning text.
        /// </summary>
        private void OnError(string errorMessage)
        {
            if (Error != null)
            {
                if (errorMessage.Equals(""))
                    Error(this, new ErrorEventArgs(@"WARNING: Không thể tải bài học về máy tính, xin quý khách hãy kiểm tra đường truyền internet & sau đó thử lại lần nữa."));
                else
                    Error(this, new ErrorEventArgs(errorMessage));
            }
        }

        #endregion Events

        #region Constructors

        public DownloadJob(string executablePath)
        {
            // Path.GetDirectoryName drops the trailing separator, so one is appended; the Replace
            // collapses a doubled separator, but not the leading one of a network share.
            tempPath = Path.GetDirectoryName(executablePath) + @"\temp\";
            tempPath = tempPath.Substring(0, 1) + tempPath.Substring(1).Replace("\\\\", "\\");
            try
            {
                Directory.CreateDirectory(tempPath);
            }
            catch { }
        }

        #endregion Constructors

        #region Methods

        private void ReportProgress()
        {
            // The float factor keeps the fraction before truncation; for example, 5,120 of 20,480
            // bytes gives 25.
            int percent = (int)((TotalJobDone * 100f) / TotalJobSize);
            worker.ReportProgress(percent);
        }

        public void AddJob(string filePath, string localPath, long fileSize)
        {
            jobList.Add(new DownloadJobInfo(filePath, localPath, fileSize));
        }

        public void ClearJob()
        {
            jobList.Clear();
        }

        private void Download(DownloadJobInfo jobInfo)
        {
            // FileMode.Create truncates any existing file, so writing starts at byte zero,
            // matching a downloadedFileSize of zero.
            FileStream outStream = new FileStream(jobInfo.localPath, System.IO.FileMode.Create);

            const int DATA_BLOCK_SIZE = 20480;

            byte[] buffer = null;
            bool receivedAllData = false;
            string errorMessage = string.Empty;

            do
            {
                // Cancellation is checked before each block; the partial file is deleted and
                // Cancel is set on the worker's event args.
                if (worker.CancellationPending)
                {
                    workerEventArgs.Cancel = true;
                    outStream.Close();

                    File.Delete(jobInfo.localPath);
                    return;
                }

                int bytesRead = 0;

                try
                {
                    // Requests up to DATA_BLOCK_SIZE bytes starting after the bytes already
                    // received. A result of -1 means failure, and errorMessage may carry the
                    // reason; an exception is handled as -1.
                    bytesRead = weeklyLesson.getFileSomeData(jobInfo.filePath, jobInfo.downloadedFileSize, DATA_BLOCK_SIZE, out buffer, out errorMessage);
                    if (bytesRead >= 0)
                    {
                        // Only this local copy advances; the entry held in jobList keeps its own
                        // value.
                        jobInfo.downloadedFileSize += bytesRead;
                    }
                }
                catch
                {
                    bytesRead = -1;
                }

                if (bytesRead == -1)
                {
                    outStream.Close();
                    File.Delete(jobInfo.localPath);

                    // Returning without throwing lets Run go on to the next job.
                    OnError(errorMessage);
                    return;
                }

                if (buffer != null)
                {
                    try
                    {
                        outStream.Write(buffer, 0, buffer.Length);
                    }
                    catch
                    {
                        outStream.Close();
                        File.Delete(jobInfo.localPath);
                        // Unlike a read failure, a write failure is rethrown after cleanup, so it
                        // leaves Run altogether.
                        throw;
                    }

                    TotalJobDone += bytesRead;
                    // The loop ends only when the received count equals the expected size exactly;
                    // a null buffer makes it request again.
                    receivedAllData = (jobInfo.downloadedFileSize == jobInfo.fileSize);

                    ReportProgress();
                }
            }
            while (!receivedAllData);

            outStream.Close();

            // Reached only after the whole file has arrived.
            extractFile(jobInfo.localPath);
        }

        internal object Run(BackgroundWorker worker, DoWorkEventArgs e)
        {
            this.worker = worker;
            this.workerEventArgs = e;
            
            // Drops jobs left from an earlier call, so the totals cover only this run.
            this.ClearJob();

            ReportMessage("Đang kết nối Internet ...");
            weeklyLesson = new WeeklyLesson();

            ReportMessage("Đang lấy danh sách bài học mới nhất ...");
            string[] FileNameArr = weeklyLesson.Get3FileName();
            foreach (string FileName in FileNameArr)
            {
                // Names that would resolve outside the temp folder are skipped.
                if (!IsInTempFolder(tempPath + FileName))
                {
                    continue;
                }
                // A file already on disk counts as done and is not queued again.
                if (!File.Exists(tempPath + FileName))
                {
                    AddJob(FileName, tempPath + FileName, weeklyLesson.getFileSize(FileName));
                }
            }

            TotalJobSize = jobList.GetTotalJobSize();
            TotalJobDone = 0;

            ReportMessage("Đang cập nhật bài học mới nhất ...");
            foreach (DownloadJobInfo jobInfo in jobList)
            {
                if (worker.CancellationPending)
                {
                    // After cancellation, each remaining job is skipped one by one instead of
                    // leaving the loop.
                    e.Cancel = true;
                }
                else
                {
                    Download(jobInfo);
                }
            }

            jobList.Clear();

            weeklyLesson.Dispose();

            statusMessage = string.Empty;
            // Returns the byte count as text; a cancelled or failed run returns the partial count.
            return TotalJobDone.ToString();
        }

        /// <summary>
        /// Compares full paths, so segments such as .. are resolved first. For example, temp\..\x
        /// resolves beside temp and fails, and a path equal to the folder itself fails the length
        /// check. A path that GetFullPath rejects returns false.
        /// </summary>
        private bool IsInTempFolder(string localPath)
        {
            try
            {
                string basePath = Path.GetFullPath(tempPath);
                string fullPath = Path.GetFullPath(localPath);
                return fullPath.Length > basePath.Length
                    && fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        private void ReportMessage(string message)
        {
            statusMessage = message;
            // The percent is zero; the stage text is carried in statusMessage instead.
            worker.ReportProgress(0);
        }

        private void extractFile(string zipfilename)
        {
            try
            {
                // The archive is renamed first so its content can be unpacked under the original
                // name; a renamed archive left by an earlier run is removed first.
                File.Delete(zipfilename + "tmp");
                File.Move(zipfilename, zipfilename + "tmp");

                using (ZipInputStream s = new ZipInputStream(File.OpenRead(zipfilename + "tmp")))
                {
                    ZipEntry theEntry;
                    // Every entry is written to the same original path, so with several entries
                    // the last one is what remains.
                    while ((theEntry = s.GetNextEntry()) != null)
                    {
                        if (zipfilename != String.Empty)
                        {
                            using (FileStream streamWriter = File.Create(zipfilename))
                            {
                                int size = 2048;
                                byte[] data = new byte[2048];

                                while (true)
                                {
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        streamWriter.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Reached only if unpacking succeeded; after a failure, the renamed archive stays
                // until the delete at the start of the next call.
                File.Delete(zipfilename + "tmp");
            }
            catch
            {
                // A lesson that could not be unpacked is removed so the next update fetches it again.
                File.Delete(zipfilename);
                OnError("");
            }
        }

        #endregion Methods
    }
}
