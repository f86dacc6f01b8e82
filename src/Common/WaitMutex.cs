/*
 * A named lock held as an exclusive open of a lock file. The constructor acquires it and Dispose
 * releases it, so it belongs in a using block.
 */
using System;
using System.IO;
using System.Threading;

namespace lorrevia.com
{
    //名前付きロック、マシン間は共有フォルダのロックファイル（LORREVIA_MUTEX_FOLDER、未設定はTemp）
    public class WaitMutex : IDisposable
    {
        public enum MutexRangeCode
        {
            CrossMachine
        }

        private const int c_RetryMilliseconds = 50;
        private FileStream m_LockFile;

        public WaitMutex(string inName, MutexRangeCode inMutexRange)
        {
            string aFolder = Environment.GetEnvironmentVariable("LORREVIA_MUTEX_FOLDER") ?? Path.GetTempPath();
            // Two holders contend only if they use the same name and the same folder.
            string aPath = Path.Combine(aFolder, inName + ".lock");

            //取得できるまで待つ
            while (this.m_LockFile == null)
            {
                try
                {
                    this.m_LockFile = new FileStream(aPath, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
                }
                catch (IOException aException) when (!(aException is DirectoryNotFoundException))
                {
                    Thread.Sleep(c_RetryMilliseconds);
                }
            }
        }

        public void Dispose()
        {
            if (this.m_LockFile == null) { return; }
            // Closing the file releases the lock. The file stays on disk, and a second Dispose
            // does nothing.
            this.m_LockFile.Dispose();
            this.m_LockFile = null;
        }
    }
}
