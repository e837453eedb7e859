/*
 * Keeps the best score per id in a small binary file under the persistent data path, and returns
 * the larger of the stored score and the given one.
 */
using UnityEngine;
using System.IO;

public class ScoreSaver : MonoBehaviour {

    public int Save (int score)
    {
        return Save(score, 0);
    }
    public int Save (int score, int id)
    {
        int nScore = 0;
        string path = Application.persistentDataPath + "/lihic" + id + ".snowman";

        // A new file is empty, so the stored best counts as 0; a failed read also leaves it at 0.
        if (!File.Exists(path))
        {
            File.Create(path).Dispose();
        }
        else
        {
            BinaryReader bReader = new BinaryReader(File.Open(path, FileMode.Open));
            try
            {
                nScore = bReader.ReadInt32();
            }
            catch {}
            bReader.Close();
        }
        if (nScore < score)
        {
            nScore = score;
            // FileMode.Create truncates the file, so afterwards it holds just the one Int32.
            BinaryWriter bWriter = new BinaryWriter(File.Open(path, FileMode.Create));
            bWriter.BaseStream.SetLength(0);
            bWriter.Write(nScore);
            bWriter.Close();
        }

        return nScore;
    }
}
