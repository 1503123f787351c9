/*
 * Shows a window that downloads one file into a scratch folder under the user's personal folder,
 * reports progress, and may run the file when done. The caller sets m_strDownloadUrl before the
 * window loads. The load handler then empties or creates the folder and starts an asynchronous
 * WebClient download. On completion the window closes. Unless the download was cancelled or
 * failed, a saved file whose path contains IMSSetup is started and the current process is killed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Net;
using System.ComponentModel;
using System.Diagnostics;

namespace BogheApp
{
    /// <summary>
    /// Upgrade.xaml 的交互逻辑
    /// </summary>
    public partial class Upgrade : Window
    {
        /// <summary>
        /// Read by OnAfterLoaded, so it must be set before the window is shown. Its last '/'
        /// segment becomes the saved file name.
        /// </summary>
        public string m_strDownloadUrl = "";

        private string m_strTmpDir;

        private string m_strSaveExe = "";

        /// <summary>
        /// Set to true when the download completes or fails. It stays false after a cancel, because
        /// the completion handler is detached first.
        /// </summary>
        public bool m_bFinish = false;


        private bool m_canceled = false;

        /// <summary>
        /// One WebClient serves the whole window, so the cancel button and the completion handler
        /// act on the same download.
        /// </summary>
        private WebClient client = new WebClient();


        public Upgrade()
        {
            InitializeComponent();

        }

        /// <summary>
        /// WebClient raises this on the context that started the download, here the UI thread, so
        /// the controls are set directly; a value of 42 shows as 42%.
        /// </summary>
        void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            int value = e.ProgressPercentage;

            this.progressBar1.Value = value;
            this.label1.Content = value + "%";
        }

        void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            m_bFinish = true;
            if (client != null)
            {
                client.CancelAsync();
            }
            Close();

            // Because the path starts with the temp folder, IMSSetup can never sit at index 0, so
            // the check is met whenever the name is present. Any other file is left saved but not
            // run.
            if (!m_canceled && e.Error == null)
            {
                if (m_strSaveExe.IndexOf("IMSSetup") > 0)
                {
                    Process.Start(m_strSaveExe);
                    // The installer is started first because nothing after Kill runs.
                    Process.GetCurrentProcess().Kill();
                }
            }
        }

        private void DownLoad(string downAddress, string savePath, bool Async)
        {
            // The parent folder is created if missing, so the save path has an existing directory
            // before writing.
            DirectoryInfo folder = Directory.GetParent(savePath);
            if (!folder.Exists)
                folder.Create();
            if (Async)
            {
                // Handlers are attached on every call, and DownLoadFile calls this once per load.
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompleted);
                client.DownloadFileAsync(new Uri(downAddress), savePath);
            }
            else
                client.DownloadFile(new Uri(downAddress), savePath);
        }

        private void DownLoadFile(string url)
        {
            try
            {
                // The name is the text after the last '/'. For a/b/IMSSetup.exe it is
                // IMSSetup.exe, saved as the temp folder plus \IMSSetup.exe.
                string fileName = url.Split('/')[url.Split('/').Count() - 1];

                //save to file
                m_strSaveExe = m_strTmpDir + "\\" + fileName;

                DownLoad(url, m_strSaveExe, true);

            }
            catch (Exception ex)
            {
                // Failures while starting the download, such as a URL that Uri rejects, are logged
                // and shown here. Errors during the transfer arrive in the completion handler
                // instead.
                Trace.WriteLine(ex);
                MessageBox.Show(this, "下载更新失败!", "EasySip IMS/SIP视频客户端", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void init()
        {
            // The scratch path is the Personal folder plus \temp\temp.
            string strMyDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            m_strTmpDir = strMyDir + "\\temp\\temp";

            DirectoryInfo folder = new DirectoryInfo(m_strTmpDir);
            try
            {
                if (folder.Exists)
                {
                    // Only files are deleted, not subfolders, so no earlier file with the same
                    // name is left when the download starts.
                    foreach (FileInfo fileInfo in folder.GetFiles())
                    {
                        File.Delete(m_strTmpDir + "\\" + System.IO.Path.GetFileName(fileInfo.FullName));
                    }
                }
                else
                {
                    folder.Create();
                }
            }
            catch (Exception ex)
            {
                // Errors here are only written out, and the download is still attempted
                // afterwards.
                Console.Write(ex);
            }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Removing the handler first stops the cancellation's completion event from reaching
            // client_DownloadFileCompleted, so nothing is launched. m_canceled covers the same
            // case if it did get there.
            client.DownloadFileCompleted -= new AsyncCompletedEventHandler(client_DownloadFileCompleted);
            client.CancelAsync();
            m_canceled = true;
            Close();
        }

        private void OnAfterLoaded(object sender, RoutedEventArgs e)
        {
            // init must run first so m_strTmpDir is set before DownLoadFile builds the save path.
            init();
            DownLoadFile(this.m_strDownloadUrl);
        }
    }
}
