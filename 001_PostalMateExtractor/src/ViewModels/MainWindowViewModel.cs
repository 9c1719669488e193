/*
 * Runs a WPF screen that turns a scheduled daily export on or off, and runs that export itself
 * when the scheduler starts the program. Enabling finds a Firebird database file and creates
 * folders on the desktop. It then saves the paths into the program's config file and registers a
 * daily task. Disabling resets those settings and deletes the task. On a scheduled start, the
 * constructor reads the saved paths, writes the last twelve months of shipments to a CSV file,
 * uploads it over FTPS with WinSCP and shuts the application down. DBToCSV leaves the file path in
 * _csvPath for TalnoTecCSVToFTP, so the export must run before the upload.
 */
using Microsoft.VisualBasic.Logging;
using Microsoft.Win32.TaskScheduler;
using Prism.Commands;
using TalnoTec_PostalMate_Extractor.Utilities;
using NorbeTro.Utilities;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;
using System.Transactions;
using System.Windows;
using System.Windows.Input;
using WinSCP;
using static System.Net.Mime.MediaTypeNames;
using Action = System.Action;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace PostalMate_Extractor.ViewModels
{
    public class MainWindowViewModel : INotifyPropertyChanged
    {
        private DateTime _fromDate, _toDate;
        string _sourcePath, _logPath, _statusText, _csvPath, _targetPath;
        private bool _isEnabled, _canCreateFile;
        private ICommand _buttonClickCommand;
        bool cancel;
        private bool _automate;
        private Visibility _enabledVisibility, _disabledVisibility;
        private bool _btn1Enabled, _btn2Enabled, _hasRan;

        public event PropertyChangedEventHandler? PropertyChanged;

        /// <summary>
        /// Everything runs inside one catch-all, so a failure at any step stops the rest silently
        /// and leaves the later properties at their defaults.
        /// </summary>
        public MainWindowViewModel()
        {
            try
            {
                Config.GetInstance();
                FromDate = DateTime.Now;
                ToDate = DateTime.Now;

                // If Config.GetInstance throws, these lines are skipped and both commands stay
                // null.
                EnableApplicationCommand = new DelegateCommand(EnableProgramAction);
                DisableApplicationCommand = new DelegateCommand(DisableProgramAction);

                //if program is opened by the Task Scheduler
                if (Environment.CurrentDirectory == Environment.SystemDirectory)
                {
                    // A scheduled start never reaches the button setup below, because
                    // RunAutomatedAction ends by shutting the application down from inside the
                    // constructor.
                    RunAutomatedAction();
                }
                else
                {
                    /* Set Labels */
                    if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["Enabled"]))
                    {
                        // Convert.ToBoolean accepts "True" or "False" in any case; any other text
                        // throws FormatException, the outer catch absorbs it, and both buttons
                        // stay disabled.
                        IsEnabled = Convert.ToBoolean(ConfigurationManager.AppSettings["Enabled"]);
                    }

                    // This test is case-sensitive and reads the raw setting. A missing Enabled key
                    // makes Contains throw on null, which also leaves both buttons disabled.
                    if (ConfigurationManager.AppSettings["Enabled"].Contains("True"))
                    {
                        // Btn1Enabled and Btn2Enabled are always set to opposite values, in the
                        // same pairs that EnableProgramAction and DisableProgramAction use.
                        Btn1Enabled = false;
                        Btn2Enabled = true;
                    }
                    else
                    {
                        Btn1Enabled = true;
                        Btn2Enabled = false;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Asks AutoUpdate whether an update exists; if so, it starts SMAutoUpdate.exe from
        /// AutoUpdate.APP_Path and closes this application.
        /// </summary>
        private void AutoUpdateProcess()
        {
            try
            {
                //Check AutoUpdate
                AutoUpdate autoUpdate = new AutoUpdate();
                if (autoUpdate.CheckUpdates())
                {
                    // With AppArgs "-s" the arguments are "NorbeTro.exe ent-p NA NA NA -s". With
                    // AppArgs equal to "" only "NorbeTro.exe ent-p" is passed.
                    ProcessStartInfo startInfo = new()
                    {
                        Arguments = $"NorbeTro.exe ent-p" +
                        $"{(AutoUpdate.AppArgs == "" ? "" : $" NA NA NA {AutoUpdate.AppArgs}")}",
                        WorkingDirectory = AutoUpdate.APP_Path,
                        FileName = @"SMAutoUpdate.exe"
                    };
                    // The updater is started before Shutdown. If Process.Start throws, the catch
                    // logs the message and this application keeps running.
                    Process.Start(startInfo);
                    Application.Current.Shutdown();
                }
            }
            catch (Exception ex)
            {
                new Log(ex.Message);
            }
        }

        /// <summary>
        /// A key missing from the config becomes an empty string, not null, before it reaches
        /// DBToCSV.
        /// </summary>
        public void RunAutomatedAction()
        {
            try
            {
                SourcePath = ConfigurationManager.AppSettings["SourcePath"] ?? "";
                TargetPath = ConfigurationManager.AppSettings["DestFolder"] ?? "";

                DBToCSV(SourcePath, TargetPath);

                // TalnoTecCSVToFTP contains no await, so despite being async it finishes before
                // Shutdown on the next line runs.
                TalnoTecCSVToFTP();
                Application.Current.Shutdown();
            }
            catch (Exception)
            {

                
            }
        }

        /// <summary>
        /// The order matters. IsEnabled is set first so that WriteToConfig saves every key, not
        /// just Enabled, and FindDatabaseFile fills SourcePath before it is saved.
        /// </summary>
        public void EnableProgramAction()
        {
            try
            {
                IsEnabled = true;
                Btn1Enabled = false;
                Btn2Enabled = true;
                HasRan = true;
                StatusText = "Enabled";

                /* Deployment Data */
                var Desktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // These paths resolve to the current user's Desktop plus TalnoTec\Logs and
                // TalnoTec\ProcessedFiles. CreateDirectory also builds the TalnoTec parent and
                // does nothing if a folder already exists.
                LogPath = Path.Combine(Desktop, "TalnoTec\\Logs");
                TargetPath = Path.Combine(Desktop, @"TalnoTec\ProcessedFiles");
                Directory.CreateDirectory(LogPath);
                Directory.CreateDirectory(TargetPath);

                // If no .FDB file is found here, SourcePath keeps whatever value it already had.
                FindDatabaseFile(new DirectoryInfo(@"C:\ProgramData\PC Synergy\PostalMate\DB\"));

                /* Set Configs */
                WriteToConfig(SourcePath, TargetPath, LogPath);

                //Create Task
                SetTaskSchedule();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Lists .FDB files directly in the given folder, not in subfolders, and stores a match in
        /// SourcePath.
        /// </summary>
        public void FindDatabaseFile(System.IO.DirectoryInfo root)
        {
            //same extension, GetFiles accept single filter, so the filter include both lower and UPPERCASE
            System.IO.FileInfo[] files = null;
            try
            {
                files = root.GetFiles("*.FDB");
            }
            // This is thrown if even one of the files requires permissions greater
            // than the application provides.
            catch (UnauthorizedAccessException)
            {
            }
            catch (System.IO.DirectoryNotFoundException e)
            {
                // A missing folder leaves files null, so the loop below is skipped and SourcePath
                // is untouched.
                Console.WriteLine(e.Message);
            }
        
            if (files != null)
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // With several matches, each pass overwrites SourcePath, so it ends as the
                    // last entry of the array.
                    SourcePath = files[i].FullName;
                }
            }
        }

        /// <summary>
        /// Writes into the config file beside the running assembly. Every key named here must
        /// already exist there: the indexer returns null for an absent key, the next assignment
        /// throws, and the catch skips Save, so nothing is written.
        /// </summary>
        public void WriteToConfig(string sourcePath, string destPath, string logPath)
        {
            try
            {
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location);
                // When enabled, all five keys are written. When disabled, only Enabled is written
                // and the saved paths are left as they were.
                if (IsEnabled)
                {
                    configuration.AppSettings.Settings["SourcePath"].Value = sourcePath;
                    configuration.AppSettings.Settings["DestFolder"].Value = destPath;
                    configuration.AppSettings.Settings["LogPath"].Value = logPath;
                    configuration.AppSettings.Settings["Enabled"].Value = IsEnabled.ToString();
                    configuration.AppSettings.Settings["HasRan"].Value = HasRan.ToString();
                    configuration.Save();

                    // RefreshSection drops the cached appSettings, so later reads through
                    // ConfigurationManager.AppSettings, such as RunAutomatedAction's, see the
                    // saved values.
                    ConfigurationManager.RefreshSection("appSettings");
                }

                if (!IsEnabled)
                {
                    configuration.AppSettings.Settings["Enabled"].Value = IsEnabled.ToString();
                    configuration.Save();

                    ConfigurationManager.RefreshSection("appSettings");
                }
            }
            catch (Exception)
            {
            }
        }

        /* Reset Configs*/
        public void ClearConfigs()
        {
            try
            {
                // Clears the two paths and sets Enabled to False, but keeps HasRan at its current
                // value. LogPath is not touched.
                Configuration configuration = ConfigurationManager.OpenExeConfiguration(System.Reflection.Assembly.GetExecutingAssembly().Location);
                configuration.AppSettings.Settings["SourcePath"].Value = "";
                configuration.AppSettings.Settings["DestFolder"].Value = "";
                configuration.AppSettings.Settings["Enabled"].Value = false.ToString();
                configuration.AppSettings.Settings["HasRan"].Value = HasRan.ToString();
                configuration.Save();

                ConfigurationManager.RefreshSection("appSettings");

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Registers a task that starts this program each day at 20:00 with the highest privileges,
        /// under the current Windows account.
        /// </summary>
        public void SetTaskSchedule()
        {
            try
            {
                string taskName = "Run SMxPME Once A Day";
                string taskDescription = "Will Run TalnoTec Postal Mate Extractor Once at EOD everyday.";
                string author = WindowsIdentity.GetCurrent().Name;

                // StartBoundary is 20:00 today. Enabling at 21:30 therefore gives a start time
                // that has already passed, and the first run is tomorrow at 20:00.
                var trigger = new DailyTrigger(1)
                {
                    StartBoundary = DateTime.Today + TimeSpan.FromHours(20),
                    DaysInterval = 1
                };

                TaskDefinition task = TaskService.Instance.NewTask();
                task.RegistrationInfo.Author = "TalnoTec";
                task.RegistrationInfo.Description = taskDescription;
                task.Principal.UserId = author;
                task.Settings.WakeToRun = true;
                task.Principal.RunLevel = TaskRunLevel.Highest;

                task.Triggers.Add(trigger);         
                // The ExecAction is given no working directory; the constructor's System32 check
                // depends on that to recognise a scheduled start.
                task.Actions.Add(new ExecAction(@"C:\Program Files (x86)\TalnoTec\TalnoTec Postal Mate Extractor\TalnoTec PostalMate Extractor.exe", null, null));

                TaskService.Instance.RootFolder.RegisterTaskDefinition(taskName, task);
            }
            catch (Exception ex)
            {
                // With no task nothing would run, so the program goes back to disabled.
                DisableProgramAction();
                // This replaces the "Enabled" status set earlier with the error text.
                // DisableProgramAction does not change StatusText.
                StatusText = ex.Message;
            }
        }

        public void DeleteScheduleTask()
        {
            try
            {
                // Uses a new TaskService on the local machine, not the shared TaskService.Instance
                // that SetTaskSchedule registers through.
                var ts = new TaskService();
                // This must match the name registered in SetTaskSchedule, or the task is never
                // found and stays scheduled.
                string taskName = "Run SMxPME Once A Day";

                if (ts.GetTask(taskName) == null)
                {
                    return;
                }

                // The true argument makes DeleteTask throw if the task is absent; the GetTask
                // check above rules that case out.
                ts.RootFolder.DeleteTask(taskName, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method has no try block, but ClearConfigs and DeleteScheduleTask each catch their
        /// own errors, so it can safely be called from SetTaskSchedule's catch.
        /// </summary>
        public void DisableProgramAction()
        {
            IsEnabled = false;
            Btn1Enabled = true;
            Btn2Enabled = false;
            ClearConfigs();
            DeleteScheduleTask();
        }

        /// <summary>
        /// Opens the Firebird database at sourcePath on localhost and runs one query inside a
        /// transaction. It writes a header row of column names, then one line per record, to a new
        /// file in destPath.
        /// </summary>
        private void DBToCSV(string sourcePath, string destPath)
        {
            try
            {
                DateTime now = DateTime.Now;
                // oneYearAgo.Date is the query's lower bound. A run on 29 February gives a cutoff
                // of midnight on 28 February the year before, because AddMonths clamps the day.
                DateTime oneYearAgo = now.AddMonths(-12);

                // The month name follows the current culture. A run on the fifth of March names
                // the file PME_Data_March_05_ plus the four-digit year, then a GUID, so repeated
                // runs on one day never overwrite each other.
                string runDate = now.ToString("MMMM_dd_yyyy");
                string outputFile = $@"{destPath}\PME_Data_{runDate}_{Guid.NewGuid()}.csv";
                // _csvPath is emptied before the query and set again only after every row is
                // written. A run that fails partway therefore leaves no path for the upload, even
                // if a partial file remains.
                _csvPath = "";
                string SQL = @"SELECT PACKAGEXN.TRACKINGNUMBER AS TrackingNo,PACKAGEXN.SHIPMENTXNREF AS ShipmentNumber,CARRIER.SCREENNAME AS Carrier,CAST(SUBSTRING(CARRIER.ACCOUNTID FROM 1 FOR 3200) AS VARCHAR(3200)) AS ShipperID,CA.SerialNum AS AccountGroup,NULL AS ServiceType,VCUSTOMER.COUNTRYNAME AS OriginCountry,VCUSTOMER.STATEDISPLAY AS OriginState,VCUSTOMER.CITY AS OriginCity,VCUSTOMER.ZIPDISPLAY AS OriginZip,PACKAGEXN.SATURDAYDELIVERY AS SaturdayDelivery,SHIPMENTXN.SHIPTOFIRSTNAME AS DestFirstName,SHIPMENTXN.SHIPTOLASTNAME AS DestLastName,SHIPMENTXN.SHIPTOADDRESS1 AS DestAddress1,COUNTRY.NAME AS DestCountry,ZIPCODE1.STATEDISPLAY AS DestState,PLACE.CITY AS DestCity,ZIPCODE1.ZIPDISPLAY AS DestZip,SHIPMENTXN.SHIPTOISCOMMERCIAL AS Residential,PACKAGEXN.ACTUALWEIGHT AS Weight,SHIPMENTXN.ACTUALWEIGHT AS BilledWeight,'LBS' AS UnitOfMeasurement,PACKAGEXN.DIMOBJECT1,PACKAGEXN.DIMOBJECT2, PACKAGEXN.DIMOBJECT3,SHAPE.DESCRIPTION,SHIPMENTXN.SHIPMENTRETAIL AS Charges,NULL AS CurrencyCode,ADDONSERVICE.FULLDESCRIPTION AS AddOnDesc,SHIPMENTXN.QTY AS PackagesInShipment,SHIPMENTXN.VOIDED AS Voided,NULL AS DropOffPickup, NULL AS PackageType,PACKAGEXN.OVERSIZE AS Oversize,PACKAGEXN.SATURDAYPICKUP AS SatPickup,CAST(SHIPMENTXN.PICKUPDTG AS CHAR(24)) AS DateShipped,CAST(PACKAGEXN.EXPECTEDARRIVALDTG AS CHAR(24)) AS ExpectedDelivery,NULL AS Exclusion, NULL AS ExclusionReason,TRIM(REPLACE(GS.STORENAME,' ','')) AS UserField1,NULL AS UserField2,NULL AS UserField3,NULL AS ReferenceNo1, NULL AS ReferenceNo2, NULL AS Payor,NULL AS InvoiceNumber,NULL AS InovoiceDate,NULL AS DataSource,NULL AS SessionId,PACKAGEXN.ZONE AS Zone,NULL AS FileName,NULL AS UserID,NULL AS Updated FROM SHIPMENTXN INNER JOIN PACKAGEXN ON (SHIPMENTXN.SHIPMENTXNID = PACKAGEXN.SHIPMENTXNREF) INNER JOIN CS ON (PACKAGEXN.CSREF = CS.CSID) INNER JOIN COUNTRY ON (SHIPMENTXN.SHIPTOCOUNTRYREF = COUNTRY.COUNTRYID) INNER JOIN ZIPCODE ZIPCODE1 ON (SHIPMENTXN.SHIPTOZIPCODEREF = ZIPCODE1.ZIPCODEID) INNER JOIN PLACE ON (SHIPMENTXN.SHIPTOPLACEREF = PLACE.PLACEID) LEFT OUTER JOIN ZIPCODE ON (SHIPMENTXN.SHIPTOCANADAFSAREF = ZIPCODE.ZIPCODEID) INNER JOIN VCUSTOMER ON (SHIPMENTXN.CUSTOMERREF = VCUSTOMER.CUSTOMERID) LEFT OUTER JOIN PACKINGJOB ON (PACKAGEXN.PACKINGJOBREF =  PACKINGJOB.PACKINGJOBID) INNER JOIN CARRIER ON (SHIPMENTXN.CARRIERREF = CARRIER.CARRIERID) INNER JOIN SHAPE ON (PACKAGEXN.SHAPEREF = SHAPE.SHAPEID) LEFT OUTER JOIN ADDONSERVICE ON (SHIPMENTXN.ADDONSAPPLIED = ADDONSERVICE.ADDONSERVICEID) LEFT OUTER JOIN ( SELECT CAST(SUBSTRING(CV.RVALUE FROM 1 FOR 3200) AS VARCHAR(3200)) as SerialNum FROM CURRENTVERSION CV WHERE CV.RKEY = 'serial') CA ON 1=1 INNER JOIN GLOBALSTATIC GS ON 1=1 WHERE SHIPMENTXN.SHIPMENTXNID > 0 AND PackageXn.TrackingNumber Is Not Null AND PackageXn.TrackingNumber != '' AND SHIPMENTXN.PICKUPDTG >= @FromExp";

                try
                {
                    using (FirebirdSql.Data.FirebirdClient.FbConnection connection = new FirebirdSql.Data.FirebirdClient.FbConnection(
                    @"Server=localhost;User=SYSDBA;Password=masterkey;Database=" + sourcePath))
                    {
                        connection.Open();
                        using (FirebirdSql.Data.FirebirdClient.FbTransaction transaction = connection.BeginTransaction())
                        {
                            using (FirebirdSql.Data.FirebirdClient.FbCommand command = new FirebirdSql.Data.FirebirdClient.FbCommand(SQL, connection, transaction))
                            {
                                // The parameter is midnight at the start of the cutoff day, so the
                                // whole of that day's shipments are included.
                                command.Parameters.AddWithValue("@FromExp", oneYearAgo.Date);
                                using (FirebirdSql.Data.FirebirdClient.FbDataReader reader = command.ExecuteReader())
                                {
                                    // Encoding.UTF8 makes the writer start the file with a UTF-8
                                    // byte order mark.
                                    var streamWriter = new StreamWriter(outputFile, false, Encoding.UTF8);
                                    object[] values = new object[reader.FieldCount];

                                    for (int fieldCount = 0; fieldCount < reader.FieldCount; fieldCount++)
                                    {
                                        values[fieldCount] = reader.GetName(fieldCount);
                                    }

                                    // Header names are joined without CsvField quoting. The
                                    // aliases in the query contain no commas or quotes.
                                    streamWriter.WriteLine(string.Join(",", values));

                                    while (reader.Read())
                                    {
                                        // GetValues refills the same array for every row. Database
                                        // NULLs arrive as DBNull, which Convert.ToString turns
                                        // into empty fields.
                                        reader.GetValues(values);
                                        streamWriter.WriteLine(string.Join(",", values.Select(CsvField)));
                                    }
                                    _csvPath = outputFile;

                                    streamWriter.Close();

                                    reader.Close();
                                    connection.Close();
                                    return;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure while connecting, reading or writing ends the method here, with
                    // _csvPath still empty.
                    return;
                }


            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// These are the characters that force a field into quotes.
        /// </summary>
        private static readonly char[] CsvSpecialChars = { ',', '"', '\r', '\n' };

        /// <summary>
        /// Quotes a field that holds a comma, a quote or a line break, doubling its quotes.
        /// </summary>
        private static string CsvField(object value)
        {
            string text = Convert.ToString(value);
            // A null or DBNull value becomes an empty string. As an example, the text a"b,c
            // contains a comma, so it is written as "a""b,c", while plain text such as 12.5 passes
            // through unchanged.
            return text.IndexOfAny(CsvSpecialChars) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Sends the file at _csvPath to the /PackageHub/ folder over implicit FTPS. The server is
        /// accepted only if its TLS certificate matches the given fingerprint.
        /// </summary>
        private async void TalnoTecCSVToFTP()
        {
           
            string userName = "<FTP_USER>";
            string password = "<FTP_PASSWORD>";

            //WinSCP.exe code generation:
            try
            {
                // Setup session options
                SessionOptions sessionOptions = new SessionOptions
                {
                    Protocol = Protocol.Ftp,
                    HostName = "ftp.upload-host.example",
                    UserName = userName,
                    Password = password,
                    FtpSecure = FtpSecure.Implicit,
                    TlsHostCertificateFingerprint = "34:8f:52:bf:b3:29:ce:a1:20:bc:b9:46:e4:d8:fc:7a:df:7e:f4:b3:43:bf:83:f9:47:40:80:7a:37:87:ef:a4"
                };

                using (Session session = new Session())
                {
                    // Connect
                    session.Open(sessionOptions);
                    TransferOptions transferOptions = new TransferOptions();
                    transferOptions.TransferMode = TransferMode.Binary;

                    // The true argument removes the local CSV after a successful transfer. Check
                    // throws if any transfer failed, and the empty catch below absorbs that, so
                    // the file stays on disk.
                    session.PutFiles(_csvPath, "/PackageHub/", true, transferOptions).Check();
                    session.Close();

                    return;
                }
            }
            catch (Exception)
            {
            }

        }

        private void TimePicker()
        {
        }

        /// <summary>
        /// Every setter passes its name explicitly through nameof, so CallerMemberName only
        /// supplies the name when the method is called without one.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        
        public DateTime FromDate
        {
            get { return _fromDate; }
            // Like every setter here, this raises PropertyChanged even when the new value equals
            // the old one.
            set { _fromDate = value; OnPropertyChanged(nameof(FromDate)); }
        }

        public DateTime ToDate
        {
            get { return _toDate; }
            set { _toDate = value; OnPropertyChanged(nameof(ToDate)); }
        }

        /// <summary>
        /// The constructor assigns both commands and binds each to a method that takes no
        /// parameter.
        /// </summary>
        public ICommand EnableApplicationCommand { get; }
        public ICommand DisableApplicationCommand { get; }
        public ICommand CreateFileOLD { get; }
        public ICommand WriteToConfigCommand { get; }

        public string StatusText
        {
            get { return _statusText; }
            set { _statusText = value; OnPropertyChanged(nameof(StatusText)); }
        }

        /// <summary>
        /// Only WriteToConfig reads IsEnabled to decide which keys to save; the buttons get their
        /// state from Btn1Enabled and Btn2Enabled.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        public string SourcePath
        {
            get { return _sourcePath; }
            set
            {
                _sourcePath = value;
                OnPropertyChanged(nameof(SourcePath));
            }
        }

        public string TargetPath
        {
            get { return _targetPath; }
            set
            {
                _targetPath = value;
                OnPropertyChanged(nameof(TargetPath));
            }
        }

        public string LogPath
        {
            get { return _logPath; }
            set
            {
                _logPath = value;
                OnPropertyChanged(nameof(LogPath));
            }
        }

        public bool CanCreateFile
        {
            get { return _canCreateFile; }
            set
            {
                _canCreateFile = value;
                OnPropertyChanged(nameof(CanCreateFile));
            }
        }

        public bool Automate
        {
            get { return _automate; }
            set
            {
                _automate = value;
                OnPropertyChanged(nameof(Automate));
            }
        }

        public Visibility EnabledVisibility
        {
            get { return _enabledVisibility; }
            set
            {
                _enabledVisibility = value;
                OnPropertyChanged(nameof(EnabledVisibility));
            }
        }

        public Visibility DisabledVisibility
        {
            get { return _disabledVisibility; }
            set
            {
                _disabledVisibility = value;
                OnPropertyChanged(nameof(DisabledVisibility));
            }
        }

        public bool Btn1Enabled
        {
            get { return _btn1Enabled; }
            set
            {
                _btn1Enabled = value;
                OnPropertyChanged(nameof(Btn1Enabled));
            }
        }

        public bool Btn2Enabled
        {
            get { return _btn2Enabled; }
            set
            {
                _btn2Enabled = value;
                OnPropertyChanged(nameof(Btn2Enabled));
            }
        }
        /// <summary>
        /// EnableProgramAction sets HasRan to true and WriteToConfig saves it; ClearConfigs writes
        /// its current value back unchanged.
        /// </summary>
        public bool HasRan
        {
            get { return _hasRan; }
            set
            {
                _hasRan = value;
                OnPropertyChanged(nameof(HasRan));
            }
        }
    }
}
