/*
 * Saves a file through a caller-supplied writer, guarded by a lock file and a backup. A ".lock"
 * file marks a save in progress, and the existing file is renamed to ".old" before the delegate
 * writes. The backup is deleted on success, or moved back over the target on failure, and the lock
 * file is removed either way.
 */
using System;
using System.IO;

namespace DalvoDex.player.utils
{
    public class SaveFileUtils
    {
        /// <summary>
        /// Receives the target path. By the time it runs, nothing exists at that path because the
        /// old file was moved to the backup.
        /// </summary>
        public delegate void FileSaveDelegate(string stFileName);

        public static void saveToFile(string stTitle, string stFileName, FileSaveDelegate saveDelegate)
        {
            string stLockFile = stFileName + ".lock";
            string stBackupFile = stFileName + ".old";

            FileStream lockFileStream = null;
            bool isLockFileCreated = false;

            // Any existing lock file, whatever left it there, makes the method throw before it
            // touches the target or the backup.
            if (File.Exists(stLockFile))
            {
                throw new Exception("ファイル保存中なので、保存できません。（ファイル：" + stTitle + "）");
            }

            //保存に失敗したか？
            bool isSaveErrors = false;

            //旧ファイルあり？
            bool isOldFileExists = false;

            try
            {
                lockFileStream = File.Create(stLockFile);
                isLockFileCreated = true;

                if (File.Exists(stFileName))
                {
                    // The file is renamed rather than copied, so the delegate always writes a
                    // fresh file.
                    File.Move(stFileName, stBackupFile);
                    isOldFileExists = true;
                }

                saveDelegate(stFileName);
            }
            catch (Exception)
            {
                // The flag is set before throwing so the finally block knows to restore. The
                // original exception is replaced by a message naming stTitle.
                isSaveErrors = true;
                throw new Exception("ファイル保存に失敗しました。（ファイル：" + stTitle + "）");
            }
            finally
            {
                if (isSaveErrors)
                {
                    //保存に失敗した場合は、バックアップファイルをオリジナルファイル名に変更
                    if (isOldFileExists)
                    {
                        // The partial new file is deleted first, because File.Move fails when the
                        // destination exists.
                        File.Delete(stFileName);
                        File.Move(stBackupFile, stFileName);
                    }
                }
                else
                {
                    //保存に成功した場合は、バックアップファイルを削除
                    if (isOldFileExists)
                    {
                        File.Delete(stBackupFile);
                    }
                }

                // Only a lock file this call created is removed. If File.Create itself failed, the
                // flag stays false and an existing lock file is left in place. The stream is
                // closed first so the delete does not hit an open handle.
                if (isLockFileCreated)
                {
                    if (lockFileStream != null)
                    {
                        lockFileStream.Close();
                    }
                    File.Delete(stLockFile);
                }
            }
        }
    }
}
