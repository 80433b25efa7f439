using System;
using System.IO;

namespace API_Digit_Task
{
    class Program
    {
        static void Main(string[] args)
        {
            string newFile;
            string line;
            // HeaderSkip is shared across all files, so each branch must set it back to true after
            // its loop or the next file's header would be rounded.
            bool HeaderSkip = true;
            char[] MyDelimiters = { ',', ';', ':', '\t' };
            
            //Path to files without quotes
            Console.WriteLine("Naming Procedure: IDP, HIST, HIT, DIST are expected somewhere in filename,");
            
            Console.WriteLine("Enter path to files without quotes, ex: C:\\Users\\jdoe\\Desktop\\folder1 \n");
            string Path = Console.ReadLine();
            
            //New Path to edited Files
            Console.WriteLine("\nEnter path to folder for edited files, ex: C:\\Users\\jdoe\\Desktop\\folder1 \n");
            string NewPath = Console.ReadLine();

            Console.WriteLine("\nEnter tag, ex: _XYZ");
            string tag = Console.ReadLine();

            foreach (var file in Directory.GetFiles(Path))
            {
                string extension = System.IO.Path.GetExtension(file);
                
                // performs text replacements
                newFile = file.Replace(Path, NewPath);
                newFile = newFile.Substring(0, newFile.Length - extension.Length) + tag + extension;
                
               
                //stream reader and writer, reader contains original files, writer will contain the new edited output
                using (StreamReader reader = new StreamReader(file))
                using (StreamWriter writer = new StreamWriter(newFile))
                {
                    // Delimiter opens the file a second time while reader is still open; an empty
                    // file has no first line and gets no delimiter.
                    var delimiter = Delimiter(file, MyDelimiters);

                    //Should find files with naming pattern, AND MAKE EDITS OTHERWISE SKIPPED
                    if (System.IO.Path.GetFileName(file).Contains("IDP"))
                    {
                        // Every line is written out, edited or not; only the first line of each
                        // file is left untouched as the header.
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (HeaderSkip)
                                HeaderSkip = false;
                            else
                            {
                                string[] columns = line.Split(delimiter);
                                // Columns 7 through the last are rounded; a row with fewer than
                                // eight columns gets no edit.
                                for (int i = 7; i <= columns.Length - 1; i++)
                                {
                                    // Convert.ToDecimal parses with the current culture, so "1,5"
                                    // may change value; an empty or text field is left; "F2" gives e.g.
                                    // 3.14159 -> "3.14".
                                    if (decimal.TryParse(columns[i], out _))
                                        columns[i] = Convert.ToDecimal(columns[i]).ToString("F2"); //Formats record
                                }
                                line = String.Join(Convert.ToString(delimiter), columns); //Combines reformated columns
                            }
                            writer.WriteLine(line.ToString());
                        }
                        HeaderSkip = true;
                    }
                    //Should find files with naming pattern, AND MAKE EDITS OTHERWISE SKIPPED
                    else if (System.IO.Path.GetFileName(file).Contains("HIST"))
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (HeaderSkip)
                                HeaderSkip = false;
                            else
                            {
                                string[] columns = line.Split(delimiter);
                                // Only columns 7 and 8 are rounded, so a row with fewer than nine
                                // columns has only those it holds rounded.
                                for (int i = 7; i <= 8; i++)
                                {
                                    if (i < columns.Length && decimal.TryParse(columns[i], out _))
                                        columns[i] = Convert.ToDecimal(columns[i]).ToString("F2");
                                }
                                line = String.Join(Convert.ToString(delimiter), columns);
                            }
                            writer.WriteLine(line.ToString());
                        }
                        HeaderSkip = true;
                    }
                    //Should find files with naming pattern, AND MAKE EDITS OTHERWISE SKIPPED
                    else if (System.IO.Path.GetFileName(file).Contains("HIT"))
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (HeaderSkip)
                                HeaderSkip = false;
                            else
                            {
                                string[] columns = line.Split(delimiter);
                                // A row with fewer than four columns gets no edit.
                                if (columns.Length > 3 && decimal.TryParse(columns[3], out _))
                                    columns[3] = Convert.ToDecimal(columns[3]).ToString("F2");
                                line = String.Join(Convert.ToString(delimiter), columns);
                            }
                            writer.WriteLine(line.ToString());
                        }
                        HeaderSkip = true;
                    }
                    //Should find files with naming pattern, AND MAKE EDITS OTHERWISE SKIPPED
                    else if (System.IO.Path.GetFileName(file).Contains("DIST"))
                    {
                        while ((line = reader.ReadLine()) != null)
                        {
                            if (HeaderSkip)
                                HeaderSkip = false;
                            else
                            {
                                string[] columns = line.Split(delimiter);
                                if (columns.Length > 3 && decimal.TryParse(columns[3], out _))
                                    columns[3] = Convert.ToDecimal(columns[3]).ToString("F2");
                                line = String.Join(Convert.ToString(delimiter), columns);
                            }
                            writer.WriteLine(line.ToString());
                        }
                        HeaderSkip = true;
                    }
                }
            }
        }

        // Checks the first line of the file for each delimiter
        static char Delimiter(string FileName, char[] Delimiters)
        {
            // The delimiters are tried in array order, so a header holding both ',' and ';' is
            // split on ','.
            for (int i = 0; i < Delimiters.Length; i++)
            {
                using (StreamReader reader = new StreamReader(FileName))
                {
                    string firstLine = reader.ReadLine();
                    if (firstLine == null)
                        break;
                    char Delim = Delimiters[i];
                    var splitLine = firstLine.Split(Delim);

                    // Delimiter splits the line into several columns
                    if (splitLine.Length > 1)
                        return Delim;
                }
            }
            // No delimiter found
            Console.WriteLine("Delimiter not found.");

            // A '\0' return splits no line, so the whole row becomes one column and the index
            // reads in the callers leave it unedited.
            return '\0';
        }
    }
}
