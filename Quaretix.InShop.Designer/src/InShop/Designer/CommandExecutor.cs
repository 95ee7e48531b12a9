using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Quaretix.InShop.Designer
{
    /// <summary>
    /// Třída spuští SQL příkazy proti zadané databázi.
    /// </summary>
    public class CommandExecutor
    {
        /// <summary>
        /// Keys are replaced in the SQL text by their values before each command runs. It is filled
        /// only from the ".rep" file and shared across every command.
        /// </summary>
        private Hashtable replaceTable = new Hashtable();
        private List<string> commands = new List<string>();
        private string connectionString;
        private object tag;
        private string actualCommand;
        /// <summary>
        /// A line equal to "go" ends one batch. Case is ignored and the line is trimmed first, so
        /// "GO" and "  Go  " also count.
        /// </summary>
        private const string COMMAND_SEPARATOR = "go";

        /// <summary>
        /// Vrací hashtable dvojic klíč = hodnota načtených ze souboru.
        /// </summary>
        public static Hashtable GetReplTable( string FileName )
        {
            // Missing file gives an empty table rather than null.
            Hashtable toRet = new Hashtable();

            if( File.Exists( FileName ) )
            {
                using( StreamReader sr = new StreamReader( FileName ) )
                {
                    toRet.Clear();
                    while( !sr.EndOfStream )
                    {
                        string line = sr.ReadLine();

                        // Only the first '=' splits the pair, so "a=b=c" gives key "a" and value
                        // "b=c". Lines without '=' are skipped.
                        int pos = line.IndexOf( '=' );
                        //pár nesmí obsahovat znak =
                        if( pos >= 0 )
                        {
                            string left = line.Substring( 0, pos ).Trim();

                            string right = line.Substring( pos + 1, line.Length - pos - 1 ).Trim();
                            if( left != string.Empty )
                            {
                                // Hashtable.Add throws ArgumentException on a duplicate key, so a
                                // key repeated in the file aborts the whole read.
                                toRet.Add( left, right );
                            }
                        }
                    }
                }
            }

            return toRet;
        }

        /// <summary>
        /// Načte SQL příkazy ze souboru určeného zadaným jménem souboru.
        /// </summary>
        public void LoadCommandsFromFile(string fileName)
        {
            // Commands are cleared even when the file is missing, leaving an empty list. The
            // replace table is cleared only when a ".rep" file exists, so earlier substitutions
            // survive otherwise.
            commands.Clear();
            //načítání substitucí
            string repFileName = fileName + ".rep";
            if (File.Exists(repFileName))
            {
                using (StreamReader sr = new StreamReader(repFileName))
                {
                    replaceTable.Clear();
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();

                        int pos = line.IndexOf('=');
                        //pár nesmí obsahovat znak =
                        if (pos >= 0)
                        {
                            string left = line.Substring(0, pos).Trim();

                            string right = line.Substring(pos + 1, line.Length - pos - 1).Trim();
                            //pokud je klíčem prázdný řetězec, pár do slovníku nevložím
                            if (left != string.Empty)
                            {
                                // A duplicate key in the ".rep" file throws here, after the
                                // command list was already cleared.
                                replaceTable.Add(left, right);
                            }
                        }
                    }
                }
            }
            //načítání SQL příkazů
            if (File.Exists(fileName))
            {
                StringBuilder actCommand = new StringBuilder();
                string actLine = string.Empty;
                using (StreamReader sr = new StreamReader(fileName))
                {
                    while (!sr.EndOfStream)
                    {
                        // Each line is trimmed, so leading indentation in the SQL is lost.
                        actLine = sr.ReadLine().Trim();
                        //načtený příkaz uložím do seznamu příkazů
                        if (string.Compare(COMMAND_SEPARATOR, actLine, true) == 0)
                        {
                            // Two separators in a row add an empty batch, and a leading separator
                            // does the same.
                            commands.Add(actCommand.ToString());
                            actCommand.Length = 0;
                        }
                        else
                            //řádek načteného příkazu přidám do příkazu
                            actCommand.AppendLine(actLine);
                        // Reset so the trailing AppendLine below adds only a bare newline.
                        actLine = string.Empty;
                    }
                    //pokud je něco načteno (poslední příkaz), přidám jej do seznamu příkazů a vyprázdním načtený příkaz
                    if (actCommand.Length > 0)
                    {
                        // Adds one extra empty line to the last batch; text after the final "go"
                        // becomes its own batch.
                        actCommand.AppendLine(actLine);
                        commands.Add(actCommand.ToString());
                        actCommand.Length = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Vrací a nastavuje připojovací řetězec k serveru.
        /// </summary>
        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        /// <summary>
        /// Vykoná SQL příkazy.
        /// </summary>
        public void ExecuteCommands()
        {
            // Opens its own connection for the whole run; the overload below expects an already
            // open connection.
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                connection.Open();
                ExecuteCommands(connection);
                connection.Close();
            }
        }

        /// <summary>
        /// Vykoná SQL příkazy.
        /// </summary>
        public void ExecuteCommands(SqlConnection connection)
        {
            for (int i = 0; i <= commands.Count - 1; i++)
            {
                // Substitution is applied per command at run time, so the stored Commands list
                // keeps the raw text.
                StringBuilder command = new StringBuilder(commands[i]);
                //provádím substituci, pokud je k dispozici
                if (replaceTable.Count > 0)
                {
                    // Hashtable order is unspecified, so if one key contains another, the result
                    // depends on which is replaced first.
                    foreach (object key in replaceTable.Keys)
                        command = command.Replace((string)key, (string)replaceTable[key]);
                }
                //spustím příkaz
                using (SqlCommand cmd = new SqlCommand(command.ToString(), connection))
                {
                    // Set before execution so that, if ExecuteNonQuery throws, ActualCommand holds
                    // the failing batch. Remaining batches are not run.
                    actualCommand = command.ToString();
                    cmd.ExecuteNonQuery();
                }

                // Index is 1-based: after the third of five batches the handler gets (3, 5).
                if (Progress != null)
                    Progress(this, i + 1, commands.Count);
            }
        }


        /// <summary>
        /// Událost ohlašující progres spouštění příkazů.
        /// </summary>
        public delegate void OnProgress(object sender, int index, int max);

        /// <summary>
        /// Událost ohlašující progres spouštění příkazů.
        /// </summary>
        public event OnProgress Progress;

        /// <summary>
        /// Uživatelský prostor.
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        /// <summary>
        /// Slovník nahrazovacích oprací.
        /// </summary>
        public System.Collections.Hashtable ReplaceTable
        {

            get { return replaceTable; }
        }

        /// <summary>
        /// SQL příkazy.
        /// </summary>
        public System.Collections.Generic.List<string> Commands
        {
            get { return commands; }
        }


        /// <summary>
        /// Vrací právě prováděný příkaz.
        /// </summary>
        public string ActualCommand
        {
            get { return actualCommand; }
        }
    }
}
