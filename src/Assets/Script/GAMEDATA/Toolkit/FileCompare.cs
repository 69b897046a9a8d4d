/*
 * A utility that scans a fixed folder of .txt files, reports groups of files with identical
 * content, and can rewrite key names inside those files. On Start it runs the duplicate search as
 * a coroutine that only logs and deletes nothing. pathFile chooses both the folder and the key
 * table used for replacement. foundFiles records every file already placed in a group, so each
 * group is reported once, under its first file.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FileCompare : MonoBehaviour
{
    private bool replace = false;
    private bool delDuplicate = false;
    /// <summary>
    /// Files are compared eight bytes at a time, the size of one long.
    /// </summary>
    private const int BYTES_TO_READ = sizeof(Int64);
    private Dictionary<string, string> foundFiles = new Dictionary<string, string>();
    bool pathFile = true;

    // Use this for initialization
    void Start ()
	{
	    StartCoroutine(IStartFind(false));
	}

    IEnumerator IStartReplaceKey()
    {
        var files = GetAllFile();
        foreach (FileInfo file in files)
        {
            if (pathFile)
            {
                // Replace pairs old and new keys by index, so the two arrays must have the same
                // length. Each pair is a plain substring replacement applied in array order over
                // the whole text.
                string[] oldkey = { "loopPath", "isCuver", "delayTimeStart", "durationMoveToChar", "hitToFly", "durationHit", "jumpToChar", "delayJump", "moveToChar", "durationMove", "newType", "totalPaths" };
                string[] newkey = { "a", "b", "c", "j", "e", "f", "g", "h", "i", "d", "k", "l" };
                Replace(file, oldkey, newkey);
            }
            else
            {
                string[] oldkey = { "Hp", "isDrop", "percentDrop","point","isFire","isLoop","timeLoop", "delayStartFire","speedBullet","typeEnemy"};
                string[] newkey = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j" };
                Replace(file, oldkey, newkey);
            }
            // The short wait per file spreads the rewrites over several frames.
            yield return new WaitForSeconds(0.01f);
        }
    }

    IEnumerator IStartFind(bool deleteDuplicate)
    {
        var files = GetAllFile();
        foreach (FileInfo file in files)
        {
            yield return new WaitForSeconds(0.1f);
            // Files already in a found group are skipped. The array is re-read after each search
            // because deletions may remove files, but the foreach keeps walking the array it
            // started with.
            if (file != null && foundFiles.ContainsKey(file.Name) == false)
            {
                FindAllEqualFile(files, file.Name, deleteDuplicate);
                files = GetAllFile();
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    FileInfo[] GetAllFile()
    {
        string path = GetFolderPath();
        DirectoryInfo d = new DirectoryInfo(path);

        FileInfo[] Files = d.GetFiles("*.txt"); //Getting Text files
        return Files;
    }

    /// <summary>
    /// Compares the target against every listed file, the target included, so an existing target
    /// always counts itself once and only a count above 1 means real duplicates. With
    /// deleteDuplicate, the first match is kept and later matches are deleted. Example: with a.txt
    /// and c.txt identical, count is 2 and the log line reads "***a.txt= , a, c".
    /// </summary>
    private void FindAllEqualFile(FileInfo[] Files, string targetFileName, bool deleteDuplicate)
    {
        int count = 0;
        string rs = string.Empty;
        string folderPath = GetFolderPath();
        FileInfo targetFile = new FileInfo(folderPath + targetFileName);
        foreach (FileInfo file in Files)
        {
            FileInfo tempFile = new FileInfo(folderPath + file.Name);
            if(tempFile != null)
            {
                bool equal = FilesAreEqual(targetFile, tempFile);
                if (equal)
                {
                    foundFiles.Add(tempFile.Name, "A");
                    rs += ", " + tempFile.Name.Split(new char[] { '.' })[0];
                    count++;
                    if (count > 1 && deleteDuplicate)
                    {
                        tempFile.Delete();
                    }
                }
            }            
        }

        if (count > 1)
        {
            Debug.LogError("***" + targetFileName + "= " + rs);
        }
    }

    /// <summary>
    /// Cheap checks come first: different lengths mean unequal, and the same full path
    /// (case-insensitive) means equal. Otherwise the files are compared in BYTES_TO_READ blocks
    /// read as longs. Example: a 20-byte file gives ceil(20 / 8) = 3 blocks, and the last read
    /// fills only 4 bytes.
    /// </summary>
    private static bool FilesAreEqual(FileInfo first, FileInfo second)
    {
        if (first == null || second == null)
        {
            return false;
        }
        if (first.Length != second.Length)
        {
            return false;
        }
        if (string.Equals(first.FullName, second.FullName, StringComparison.OrdinalIgnoreCase))
        {
            return true;
        }

        int blockCount = (int)Math.Ceiling(first.Length / (double)BYTES_TO_READ);
        using (FileStream firstStream = first.OpenRead())
        {
            using (FileStream secondStream = second.OpenRead())
            {
                byte[] firstBlock = new byte[BYTES_TO_READ];
                byte[] secondBlock = new byte[BYTES_TO_READ];
                for (int block = 0; block < blockCount; block++)
                {
                    firstStream.Read(firstBlock, 0, BYTES_TO_READ);
                    secondStream.Read(secondBlock, 0, BYTES_TO_READ);
                    if (BitConverter.ToInt64(firstBlock, 0) != BitConverter.ToInt64(secondBlock, 0))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }

    private void Replace(FileInfo file, string[] oldKey, string[] newKey)
    {
        Debug.LogError("Replace = " + file.Name);
        string path = GetFolderPath() + file.Name;
        string str = System.IO.File.ReadAllText(path);
        for (int i = 0; i < oldKey.Length; i++)
        {
            str = str.Replace(oldKey[i], newKey[i]);
        }
        System.IO.File.WriteAllText(path, str);
    }

    public string GetFolderPath()
    {
        // Both paths end with a slash because callers append file names directly.
        if (pathFile)
        {
            return "C:/Users/Sample User/GalaxyUnity2017/Assets/Games/Resources/DataEnemy/Paths/";
        }
        else
        {
            return "C:/Users/Sample User/GalaxyUnity2017/Assets/Games/Resources/DataEnemy/";
        }
        
    }

    private string Between(string source, string left, string right)
    {
        // Returns the text between the first match of left and the last match of right, since the
        // capture is greedy. left and right are treated as regex patterns, not literals, and no
        // match gives an empty string.
        var rs = Regex.Match(source, string.Format("{0}(.*){1}", left, right)).Groups[1].Value;
        return rs;
    }

    public void ChangePrefabValue()
    {
 
    }
}
