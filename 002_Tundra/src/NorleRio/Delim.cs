/*
 * Reads a delimited text file one line at a time. Open sets the separator and opens the file.
 * Repeated ReadWords calls then return each line's fields, with double quotes trimmed, until end
 * of file closes both streams.
 */
using System;
using System.IO;

namespace NorleRio
{
	internal class Delim
	{
		FileStream fs;
		StreamReader sr;
		string delimiter = "\t";

		public Delim()
		{
			
		}

		public bool Open(string fileName, string del)
		{
			bool bRes = true;
			delimiter = del;
			try
			{
				fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				sr = new StreamReader(fs);
			}
			catch
			{
				bRes = false;
			}
			return(bRes);
		}

		public long FileSize
		{
			get
			{
				return(fs.Length);
			}
		}

		public long FilePosition
		{
			get
			{
				return(fs.Position);
			}
		}

		public bool ReadWords(out string[] words)
		{
			bool bOkFlag = false;
			string line;
			try
			{
				line = sr.ReadLine();
			}
			catch
			{
				line = null;
			}
			if(line != null)
			{
				bOkFlag = true;
				// Each character of the delimiter string splits on its own, so ",;" splits on
				// commas and on semicolons.
				words = line.Split(delimiter.ToCharArray());
				for(int iLoop = 0; iLoop < words.Length; iLoop++)
				{
					words[iLoop] = words[iLoop].Trim(new char[]{'"'});
				}
			}
			else
			{
				words = null;
				sr.Close();
				fs.Close();
			}
			return(bOkFlag);
		}
	}
}
