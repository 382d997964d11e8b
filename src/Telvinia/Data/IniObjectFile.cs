using System;
using System.Collections.Generic;
using System.IO;

using Telvinia.Data.Base;

namespace Telvinia.Data
{
    /// <summary>
    /// Provides operations for reading and writing ini-files
    /// </summary>
    public class IniObjectFile : IniObject
    {


        public bool IsReadonly { get; }


        public string Filename { get; }


        /// <summary>
        /// Creates a new, empty IniObject. If the file exists, reads sections and attributes
        /// from the Ini-File. The filename is attached in any case.
        /// </summary>
        /// <param name="filename">The file the IniObject is attached to.</param>
        public IniObjectFile( string filename, bool isreadonly)
        {
            IsReadonly = isreadonly;
            Filename = filename;

            if(!File.Exists(filename)) return ;

            StreamReader reader = new StreamReader(filename);

            Dictionary<string, string> currentsection = null;
            string line;
            while((line=reader.ReadLine()) != null)
            {
                if(line.Length == 0)
                {
                    continue;
                }
                if(line.StartsWith("["))
                {   // Start of a new Section
                    string secKey=line.Replace("[","").Replace("]","");
                    if(!Sections.ContainsKey(secKey))
                    {
                        Sections.Add(secKey,new Dictionary<string, string>());
                    }
                    currentsection = Sections[secKey];
                }
                else if( (currentsection !=null) &&
                    line.IndexOf('=') > 0)
                {
                    string [] splittemp = line.Split(new char[]{'='},2);
                    currentsection[splittemp[0]] = splittemp[1];
                }
            }
            reader.Close();
        }


        #region IIniObject Member

        /// <summary>
        /// If the IniObjects is associated with a FileName saves
        /// the contents to the file with the associated name.
        /// </summary>
        /// <param name="quoted">If set to true the contents are written as: <c>key="value"</c>,
        /// otherwise as: <c>key=value</c>.</param>
        public override void Save(bool quoted)
        {
            if( IsReadonly ) return ;

            Save(Filename,quoted);
        }

        /// <summary>
        /// Saves the content of an IniObject to a file.
        /// </summary>
        /// <param name="filename">The file name to write the contents to.</param>
        /// <param name="quoted">If set to <c>true</c> the contents are written as:
        /// <c>key="value"</c>, otherwise as: <c>key=value</c>.
        /// </param>
        private void Save(string filename, bool quoted)
        {
            StreamWriter writer = null;
            try
            {
                writer = new StreamWriter(filename);

                Dictionary<string,string> section;

                string format = (quoted)?("{0}=\"{1}\""):("{0}={1}");
                foreach( string secKey in Sections.Keys)
                {
                    writer.WriteLine("[{0}]",secKey);
                    section = Sections[secKey];
                    foreach( string key in section.Keys)
                    {
                        writer.WriteLine(format, key, section[key]);
                    }
                }
                writer.Flush();
                writer.Close();
            }
            catch(Exception)
            {
                if(writer != null) writer.Close();
                throw;
            }
        }
        #endregion
    }

}
