/*
 * Computes checksums of files, folder contents or typed text with up to nine algorithms and shows
 * them in a grid that can be copied, cleared, rerun or saved as CSV or XML. Inputs come from the
 * text box and radio buttons, from drag and drop, or from selected grid rows, and each of those
 * paths fills hashInput and hashToCheck, rebuilds the workers and starts bgwMain. bgwMain walks
 * the inputs one at a time, starts one BackgroundWorker per chosen algorithm on the same item,
 * waits until they are idle, and lets the UI thread fill the current row through numbered
 * ReportProgress codes. Settings read at startup and saved on Calculate decide which algorithms
 * are ticked, the input mode, pinning and the window's docked position.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Text;
using System.Windows.Forms;



#endregion //Using Directives

namespace MD5CHECKSUM2
{
    public partial class MainWindow : System.Windows.Window
    {
        #region bgw,  progress bar, + properties area
        /// <summary>
        /// When true, the constructor hides five algorithm checkboxes, initDataTableOfResult leaves
        /// out their five result columns, and loadSettings and saveSettings skip their five
        /// settings; only MD5, SHA1, SHA256 and CRC32 keep their columns.
        /// </summary>
        bool isFreeVersion = true;
        /// <summary>
        /// Runs the per-item loop in doGeneralWorkers and is the single channel through which every
        /// worker reaches the UI: all ProgressChanged codes arrive on its handler,
        /// bgwMain_ProgressChanged.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwMain;
        /// <summary>
        /// These nine workers each compute one algorithm for the current item; initWorkers replaces
        /// all of them before every run, and they report their progress through bgwMain rather than
        /// through their own ProgressChanged event.
        /// </summary>
        private System.ComponentModel.BackgroundWorker bgwMD5;
        private System.ComponentModel.BackgroundWorker bgwMD4;
        private System.ComponentModel.BackgroundWorker bgwSHA1;
        private System.ComponentModel.BackgroundWorker bgwSHA256;
        private System.ComponentModel.BackgroundWorker bgwSHA384;
        private System.ComponentModel.BackgroundWorker bgwSHA512;
        private System.ComponentModel.BackgroundWorker bgwTiger;
        private System.ComponentModel.BackgroundWorker bgwCRC32;
        private System.ComponentModel.BackgroundWorker bgwRIPEMD160;
        /// <summary>
        /// The row for the item being hashed; doGeneralWorkers creates it on the worker thread, and
        /// the UI thread adds it to the table with code 2 and later writes each algorithm's cell
        /// into it.
        /// </summary>
        private DataRow rowAdd;
        /// <summary>
        /// Names of the ticked algorithms, rebuilt by initListToCheck; doGeneralWorkers switches on
        /// these exact strings, so a name added here needs a matching case there.
        /// </summary>
        private List<string> hashToCheck = new List<string>();
        /// <summary>
        /// Bound to dataGrid1 through its DefaultView, so rows added or changed here show up in the
        /// grid without further calls.
        /// </summary>
        private DataTable tblOfResult = new DataTable("Hash_Result");
        /// <summary>
        /// Set by dropImage_DragEnter: at most one of dragFile, dragFolder and dragString ends up
        /// non-null, and dropImage_Drop checks them in that order to decide what was dropped.
        /// </summary>
        List<FileInfo> dragFile = null;
        DirectoryInfo dragFolder = null;
        string dragString = null;
        /// <summary>
        /// The input text or path shared by every hash worker for the item in progress; it is only
        /// changed between items, while all hash workers are idle.
        /// </summary>
        private string currentInput;
        /// <summary>
        /// Reset to false before each run and checked once when doGeneralWorkers starts; when true
        /// the run ends before any item is hashed.
        /// </summary>
        bool isCancelPressed = false;
        /// <summary>
        /// Mirrors the window's Topmost state so btnPin_Click can flip it.
        /// </summary>
        bool isPinned = false;
        /// <summary>
        /// Whether currentInput is a file path or literal text; every hash worker reads it to pick
        /// its isFile argument.
        /// </summary>
        hashToType hashType = hashToType.file;
         #endregion // bgw,  progress bar, + properties area

        #region main
        public MainWindow()
        {
            // The settings file is created when missing so every getPropertyFromFile call in
            // loadSettings finds a file; its path is the application base directory plus the
            // settings manager's file name.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + mSettings.settingsFileManager.fileName))
                mSettings.settingsFileManager.createNewSettingsFile();

            // Must come before initDataTableOfResult and loadSettings, which both use controls
            // created here.
            InitializeComponent();

            // Columns have to exist before any run adds rows, and the grid binding is set up once
            // here.
            initDataTableOfResult();
            loadSettings();

            // Hidden rather than collapsed, so the layout keeps their space; loadSettings has
            // already skipped their saved values in this mode.
            if (isFreeVersion)
            {
               cbripemd160.Visibility = System.Windows.Visibility.Hidden;
               cbsha384.Visibility = System.Windows.Visibility.Hidden;
               cbsha512.Visibility = System.Windows.Visibility.Hidden;
               cbtiger.Visibility = System.Windows.Visibility.Hidden;
               cbmd4.Visibility = System.Windows.Visibility.Hidden;
            }

            // The handler is empty, so this subscription has no effect on loading.
            this.Loaded += new RoutedEventHandler(Window_Loaded);
        }

        void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Copies saved choices into the controls: algorithm checkboxes, the input text, the input
        /// mode, pinning and the window dock position; each value is cast straight to bool or
        /// string.
        /// </summary>
        private void loadSettings()
        {
            // The five extra algorithms are only restored when isFreeVersion is false, matching
            // the settings saveSettings writes.
            if (!isFreeVersion)
            {
                cbsha384.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsSHA384Checked);
                cbsha512.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsSHA512Checked);
                cbtiger.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsTigerChecked);
                cbripemd160.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsRIPEMD160Checked);
                cbmd4.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsMD4Checked);
            }
            cbcrc32.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsCRC32Checked);
            cbmd5.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsMD5Checked);
            cbsha1.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsSHA1Checked);
            cbsha256.IsChecked = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsSHA256Checked);
            // The same text box holds a file path, a folder path or literal text, depending on the
            // input mode restored just below.
            tbFile.Text = (string)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.SelectedItemInput);
            // The three mode strings here are the ones saveSettings writes; any other value, such
            // as an empty one, falls back to File mode.
            string type = (string)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.SelectedInputType);
            if (type == "FILE")
            {
                rbFile.IsChecked = true;
                rbFolder.IsChecked = false;
                rbText.IsChecked = false;
            }
            else if(type == "TEXT")
            {
                rbFile.IsChecked = false;
                rbFolder.IsChecked = false;
                rbText.IsChecked = true;
            }
            else if(type == "FOLDER")
            {
                rbFile.IsChecked = false;
                rbFolder.IsChecked = true;
                rbText.IsChecked = false;
            }
            else
            {
                rbFile.IsChecked = true;
                rbFolder.IsChecked = false;
                rbText.IsChecked = false;
            }
            // A true KeepOnTop pins the window and swaps the pin image and tooltip; false leaves
            // the window as the XAML defines it without calling pinWindow.
            Boolean keepOnTop = (Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.KeepOnTop);
            if (keepOnTop)
            {
                this.Topmost = true;
                isPinned = true;
                if (isPinned)
                {
                    Uri uri = new Uri("/MD5CHECKSUM2;component/Images/pinned.png", UriKind.Relative);
                    imgpin.Source = new BitmapImage(uri);
                    btnPin.ToolTip = "Unpin this Window";
                }
            }
            // Runs last so the window moves only after the controls are set; dockWindow lowercases
            // the value, so it must not be null.
            dockWindow((string)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.windowState));
        }
        #endregion // main 

        #region drag and drop files
        /// <summary>
        /// Records what is being dragged so DragOver can show a hint and Drop can build the input
        /// list; the three drag fields are cleared first so nothing from an earlier drag survives.
        /// </summary>
        private void dropImage_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            bool isDroppedFile = false;

            dragFile = null;
            dragFolder = null;
            dragString = null;
            // dragFile starts as an empty list, so a drag carrying neither files nor text leaves
            // it empty but not null.
            dragFile = new List<FileInfo>();

            // Files are checked before text, so a drag that offers both is treated as files or a
            // folder.
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop, true) == true)
            {
                string[] filenames = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop, true);

                foreach (string p in filenames)
                {
                    // Paths that are neither an existing file nor an existing folder are skipped;
                    // if no path matches, isDroppedFile stays false and the drop is refused.
                    if (File.Exists(p))
                    {
                        dragFile.Add(new FileInfo(p));
                        isDroppedFile = true;
                    }
                    else if (System.IO.Directory.Exists(p))
                    {
                        // A folder wins over any files: the file list is discarded and the loop
                        // stops. For a drop of a.txt, then a folder, then b.txt, only the folder
                        // is kept and b.txt is never looked at.
                        dragFile = null;
                        dragFolder = new DirectoryInfo(p);
                        isDroppedFile = true;
                        break;
                    }
                }
            }
            else if (e.Data.GetDataPresent(System.Windows.DataFormats.Text, true) == true)
            {
                dragFile = null;
                // Presence is tested with the Text format but the value is read as UnicodeText;
                // the result becomes one text input.
                dragString = (string)e.Data.GetData(System.Windows.DataFormats.UnicodeText, true);
                isDroppedFile = true;
            }
            // DragDropEffects.None makes the drop target refuse the drop, so dropImage_Drop runs
            // only for recognized data.
            if (isDroppedFile)
                e.Effects = System.Windows.DragDropEffects.All;
            else
                e.Effects = System.Windows.DragDropEffects.None;
            e.Handled = true;
        }

        /// <summary>
        /// Shows a hint matching the kind of data recorded in DragEnter; the three specific hints
        /// use a top padding of 28 and the generic text goes back to 3 on every side.
        /// </summary>
        private void dropImage_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            if (dragFile != null)
            {
                tbDrop.Text = "Drop files here";
                tbDrop.Padding = new Thickness(0, 28, 0, 0);
            }
            else if (dragFolder != null)
            {
                tbDrop.Text = "Drop folder here";
                tbDrop.Padding = new Thickness(0, 28, 0, 0);
            }
            else if (dragString != null)
            {
                tbDrop.Text = "Drop text here";
                tbDrop.Padding = new Thickness(0, 28, 0, 0);
            }
            else
            {
                tbDrop.Text = "Drop files,  folder or text here";
                tbDrop.Padding = new Thickness(3);
            }
        }
        /// <summary>
        /// Builds hashInput from the recorded drag data and starts a run the same way btnCalc_Click
        /// does, but without saving settings or reading the text box.
        /// </summary>
        private void dropImage_Drop(object sender, System.Windows.DragEventArgs e)
        {
            // The hint text and padding are reset first, before any early return below, so the
            // drop area looks idle even when the drop is rejected.
            e.Handled = true;
            tbDrop.Text = "Drop files, folder or text here";
            tbDrop.Padding = new Thickness(3);

                // A fresh list is needed because the previous run's inputs would otherwise be
                // hashed again.
                hashInput = new List<hasher>();
                // Same guard as checkInputReady: with no algorithm ticked, nothing is started and
                // the drag data is left as it is.
                if(
                    cbcrc32.IsChecked == false
                    && cbmd4.IsChecked == false 
                    && cbmd5.IsChecked == false
                    && cbripemd160.IsChecked == false
                    && cbsha1.IsChecked == false
                    && cbsha256.IsChecked == false
                    && cbsha384.IsChecked == false
                    && cbsha512.IsChecked == false
                    && cbtiger.IsChecked == false
                    )
                {
                    System.Windows.MessageBox.Show("You must select at least one hash algorithm to calculate checksum", "Hash algorithm not selected", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                
                #region input list
                // Files recorded in DragEnter are checked again because they may have been deleted
                // since; missing ones are skipped silently.
                if (dragFile != null)
                {
                    
                    bool isAnyFileFound = false;
                    foreach (var item in dragFile)
                    {
                        hasher inp = new hasher();
                        if (item.Exists)
                        {
                            inp.toHash = item.FullName;
                            inp.type = hashToType.file;
                            isAnyFileFound = true;
                            hashInput.Add(inp);
                        }
                    }

                    // Only when every dropped file has vanished is the drop refused; if some are
                    // missing, the rest are still hashed.
                    if (isAnyFileFound == false)
                    {
                        System.Windows.MessageBox.Show("Non of the selected files found!", "Files not found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        return;
                    }
                }
                else
                    if (dragFolder != null)
                    {
                        try
                        {
                            // GetFiles lists only the folder's top level, so subfolders are not
                            // hashed; an empty folder gives an empty input list and a run that
                            // ends at once.
                            FileInfo[] files = dragFolder.GetFiles();
                            foreach (FileInfo item in files)
                            {
                                hasher inp = new hasher();
                                inp.toHash = item.FullName;
                                inp.type = hashToType.file;
                                hashInput.Add(inp);
                            }
                        }
                        catch (Exception exc)
                        {
                            System.Windows.MessageBox.Show("Failed to get files from folder '" + dragFolder.FullName + "'.\nError Message: " + exc.Message, "Failed to get files", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                    else
                        if (dragString != null)
                        {
                            // Dropped text is hashed as text and shows up as one row of type Text.
                            hasher inp = new hasher();

                            inp.toHash = dragString;
                            inp.type = hashToType.text;
                            hashInput.Add(inp);
                        }
                #endregion //input list
                
                // The try blocks keep the run starting even if a control cannot be disabled.
                try { gridControls.IsEnabled = false; }
                catch { }
                try
                {
                    brdrop1.IsEnabled = false;
                    brdrop2.IsEnabled = false;
                    tbDrop.IsEnabled = false;
                }
                catch { }
                // isCancelPressed is cleared and Calculate and Stop are disabled until code 1
                // enables Stop and code 4 re-enables Calculate.
                isCancelPressed = false;
                btnCalc.IsEnabled = false;
                btnStop.IsEnabled = false;

                // Order matters: hashToCheck must be filled and the workers recreated before
                // bgwMain starts, because doGeneralWorkers reads both as soon as it runs.
                initListToCheck();
                initWorkers();
                bgwMain.RunWorkerAsync();

                // RunWorkerAsync returns at once, so gridControls is re-enabled immediately;
                // Calculate and the drop area stay disabled until code 4 arrives.
                try { gridControls.IsEnabled = true; }
                catch { }

          
        }

        /// <summary>
        /// Clears the recorded drag data so DragOver falls back to the generic hint if the pointer
        /// comes back without a new DragEnter.
        /// </summary>
        private void dropImage_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            dragFile = null;
            dragFolder = null;
            dragString = null;
            tbDrop.Text = "Drop files,  folder or text here";
            tbDrop.Padding = new Thickness(3);
        }
        #endregion // drag and drop files

        #region start button
        /// <summary>
        /// Writes the current checkboxes, input text and input mode to the settings file; the mode
        /// strings written here are the ones loadSettings recognizes.
        /// </summary>
        private void saveSettings()
        {
            // The five extra algorithms are saved only when isFreeVersion is false, so their
            // stored values stay unchanged otherwise.
            if (!isFreeVersion)
            {
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsSHA384Checked, cbsha384.IsChecked);
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsSHA512Checked, cbsha512.IsChecked);
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsTigerChecked, cbtiger.IsChecked);
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsRIPEMD160Checked, cbripemd160.IsChecked);
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsMD4Checked, cbmd4.IsChecked);
            }
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsCRC32Checked, cbcrc32.IsChecked);
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsMD5Checked, cbmd5.IsChecked);
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsSHA1Checked, cbsha1.IsChecked);
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.IsSHA256Checked, cbsha256.IsChecked);
                // The raw text box content is saved whatever the mode, so it may be a path or
                // literal text.
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.SelectedItemInput,tbFile.Text);
            
            // Folder wins over Text, and anything else, including no radio button checked, is
            // saved as FILE.
            if(rbFolder.IsChecked == true)
                mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.SelectedInputType, "FOLDER");
            else
                if (rbText.IsChecked == true)
                    mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.SelectedInputType, "TEXT");
                else
                    mSettings.settingsFileManager.setProperty(mSettings.settingsFileManager.mSettings.SelectedInputType, "FILE");

        }
       
        /// <summary>
        /// The inputs for the next run, rebuilt by checkInputReady, dropImage_Drop or
        /// btnCMrerun_Click and read item by item by doGeneralWorkers.
        /// </summary>
        List<hasher> hashInput = new List<hasher>();
        /// <summary>
        /// The latest result of each algorithm; only that algorithm's worker assigns it, and its
        /// completion handler reads it to choose between the result code and the failure code.
        /// </summary>
        hashResult resMD5 = new hashResult();
        hashResult resMD4 = new hashResult();
        hashResult resSHA1 = new hashResult();
        hashResult resSHA256 = new hashResult();
        hashResult resSHA384 = new hashResult();
        hashResult resSHA512 = new hashResult();
        hashResult resTiger = new hashResult();
        hashResult resCRC32 = new hashResult();
        hashResult resRIPEMD160 = new hashResult();
        /// <summary>
        /// Set by btnStop_Click, checked between items and inside the wait loop of
        /// doGeneralWorkers, and cleared again when code 4 finishes the run.
        /// </summary>
        bool stopPressed = false;
        //\\******************************************
        private void btnCalc_Click(object sender, RoutedEventArgs e)
        {
            // Settings are saved before the inputs are validated, so a rejected input is still
            // remembered when IsSaveLastInputs is on.
            if ((Boolean)mSettings.settingsFileManager.getPropertyFromFile(mSettings.settingsFileManager.mSettings.IsSaveLastInputs))
                saveSettings();


            // Input areas are disabled while validating and starting; failures to disable a
            // control are ignored.
            try
            {
                gridControls.IsEnabled = false;
            }
            catch 
            {
            }
            try
            {
                brdrop1.IsEnabled = false;
                brdrop2.IsEnabled = false;
                tbDrop.IsEnabled = false;
            }
            catch { }
            isCancelPressed = false;
            btnCalc.IsEnabled = false;
            btnStop.IsEnabled = false; 

            // On invalid input every control disabled above is re-enabled, and hashInput keeps
            // whatever checkInputReady built before it failed; no worker is started.
            if(!checkInputReady())
            {
                btnCalc.IsEnabled = true;
                gridControls.IsEnabled = true;
                brdrop1.IsEnabled = true;
                brdrop2.IsEnabled = true;
                tbDrop.IsEnabled = true;
                return;
            }

            // hashToCheck and the workers must be ready before bgwMain starts, since
            // doGeneralWorkers reads them immediately.
            initListToCheck();
            initWorkers();
            bgwMain.RunWorkerAsync();

            // gridControls is re-enabled once the run has been started; the rest of the UI waits
            // for code 4.
            try { gridControls.IsEnabled = true; }
            catch { }
        }

        /// <summary>
        /// Fills hashInput from the text box according to the input mode and returns false after
        /// showing a message when nothing can be hashed.
        /// </summary>
        private bool checkInputReady()
        {
            // hashInput is replaced at the start, so an early false return leaves it empty or
            // partly filled.
            hashInput = new List<hasher>();
            // A checkbox counts as unticked only when IsChecked is exactly false; at least one
            // must be true for a run to start.
            if(
                cbcrc32.IsChecked == false
                && cbmd4.IsChecked == false 
                && cbmd5.IsChecked == false
                && cbripemd160.IsChecked == false
                && cbsha1.IsChecked == false
                && cbsha256.IsChecked == false
                && cbsha384.IsChecked == false
                && cbsha512.IsChecked == false
                && cbtiger.IsChecked == false
                )
                {
                    System.Windows.MessageBox.Show("You must select at least one hash algorithm to calculate checksum", "Hash algorithm not selected", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return false;
                }

            #region input list
                    hasher inp;
                    
                    // Text mode hashes the box content as typed; only an empty box is refused, so
                    // whitespace alone is accepted and hashed.
                    if (rbText.IsChecked == true)
                    {
                        if(tbFile.Text == "")
                        {
                            System.Windows.MessageBox.Show("You must enter some text to calculate in the text box area!", "No text to calculate", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                            return false;
                        }
                    inp = new hasher();
                    inp.toHash = tbFile.Text;
                    inp.type = hashToType.text;
                            hashInput.Add(inp);
                    }
                    else
                    {
                        if (rbFolder.IsChecked == true)
                        {
                            // Folder mode uses the trimmed text; a missing folder stops the run
                            // with a message.
                            if (!System.IO.Directory.Exists(tbFile.Text.Trim()))
                            {
                                System.Windows.MessageBox.Show("Folder '" + tbFile.Text.Trim() + "' not found!", "Folder not found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                return false;
                            }
                            try
                            {
                                // Only files directly inside the folder are listed; each becomes a
                                // separate file input, and an empty folder returns true with no
                                // inputs.
                                string[] files = System.IO.Directory.GetFiles(tbFile.Text.Trim());
                                foreach (var item in files)
                                {

                                    inp = new hasher();
                                    inp.toHash = item;
                                    inp.type = hashToType.file;
                                    hashInput.Add(inp);
                                }
                            }catch (Exception exc)
                            {
                                System.Windows.MessageBox.Show("Failed to get files from folder '" + tbFile.Text.Trim() + "'.\nError Message: " + exc.Message, "Failed to get files", MessageBoxButton.OK, MessageBoxImage.Error);
                                return false;
                            }
                        }
                        else
                        {
                            // If no radio button is checked, none of the branches adds anything
                            // and the method still returns true with an empty list.
                            if (rbFile.IsChecked == true)
                            {
                                if (!File.Exists(tbFile.Text.Trim()))
                                {
                                    System.Windows.MessageBox.Show("File '" + tbFile.Text.Trim() + "' not found!", "File not found", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                                    return false;
                                }
                                inp = new hasher();
                                inp.toHash = tbFile.Text;
                                inp.type = hashToType.file;
                                hashInput.Add(inp);
                            }
                        }
                    }

            #endregion
            return true;
        }

        /// <summary>
        /// Rebuilds the list of algorithm names from the checkboxes; the order here only sets the
        /// order in which workers are started, since they then run side by side.
        /// </summary>
        private void initListToCheck()
        {
            // The list is shared between runs, so it is cleared before being refilled.
            hashToCheck.Clear();
            if (cbmd4.IsChecked == true)
            {
                hashToCheck.Add("MD4");
            }
            if (cbmd5.IsChecked == true)
            {
                hashToCheck.Add("MD5");
            }
            if (cbsha1.IsChecked == true)
            {
                hashToCheck.Add("SHA1");
            }
            if (cbsha256.IsChecked == true)
            {
                hashToCheck.Add("SHA256");
            }
            if (cbsha384.IsChecked == true)
            {
                hashToCheck.Add("SHA384");
            }
            if (cbsha512.IsChecked == true)
            {
                hashToCheck.Add("SHA512");
            }
            if (cbtiger.IsChecked == true)
            {
                hashToCheck.Add("Tiger");
            }
            if (cbcrc32.IsChecked == true)
            {
                hashToCheck.Add("CRC32");
            }
            if (cbripemd160.IsChecked == true)
            {
                hashToCheck.Add("RIPEMD160");
            }
        }
        #endregion


        #region  result text box tools
        /// <summary>
        /// Sets up the result table once: Number, Input and Type, then one text column per
        /// algorithm that can be shown, and binds the grid to it.
        /// </summary>
        private void initDataTableOfResult()
        {
            // Columns are added by name with no type, so every cell is a string; the names must
            // match the keys used in rowAdd and the result codes.
            tblOfResult.Columns.Add("Number");
            tblOfResult.Columns.Add("Input");
            tblOfResult.Columns.Add("Type");
            tblOfResult.Columns.Add("MD5");
            tblOfResult.Columns.Add("SHA1");
            tblOfResult.Columns.Add("SHA256");
            tblOfResult.Columns.Add("CRC32");
            // The five extra columns exist only when isFreeVersion is false, so their result codes
            // only have a cell to write into in that mode.
            if (!isFreeVersion)
            {
                tblOfResult.Columns.Add("MD4");
                tblOfResult.Columns.Add("SHA384");
                tblOfResult.Columns.Add("SHA512");
                tblOfResult.Columns.Add("RIPEMD160");
                tblOfResult.Columns.Add("Tiger");
            }
            // Clearing ItemsSource first makes the grid pick up the fresh view.
            dataGrid1.ItemsSource = null;
            dataGrid1.ItemsSource = tblOfResult.DefaultView;
        }        

        #endregion //  result text box tools

        #region bgwMain_DoWork

        /// <summary>
        /// Left empty: the end of a run is signalled by code 4 from bgwMain_DoWork instead.
        /// </summary>
        private void bgwMain_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Runs the whole item loop on the worker thread, then posts code 4 so the UI thread
        /// re-enables the controls.
        /// </summary>
        private void bgwMain_DoWork(object sender, DoWorkEventArgs e)
        {
            doGeneralWorkers();
            // Sent after the loop, so it is queued behind the last item's result writes, which the
            // final Dispatcher.Invoke has already let through.
            bgwMain.ReportProgress(4);
        }

        /// <summary>
        /// do single and batch
        /// </summary>
        private void doGeneralWorkers()
        {
            // Code 1 enables Stop and disables Clear, so the table cannot be cleared while rows
            // are being written.
            bgwMain.ReportProgress(1);
            // the hash workers then hand their results to the UI thread as they finish
            SynchronizationContext.SetSynchronizationContext(new System.Windows.Threading.DispatcherSynchronizationContext(Dispatcher));
            // A run flagged before it starts ends here without hashing anything, and code 4 from
            // bgwMain_DoWork still restores the controls.
            if (isCancelPressed)
            {
                return;
            }
                    
            // Items are hashed strictly one after another; all algorithms for an item run side by
            // side, but the next item starts only after they are idle.
            foreach (hasher item in hashInput)
            {

                // for stopping
                if (stopPressed)
                {
                    // Stopping is only checked between items and in the wait loop below; rows
                    // already produced stay in the table.
                    break;
                }
                // currentInput and hashType are shared with every hash worker, so they are set
                // here while those workers are idle and stay fixed until the wait loop below ends.
                currentInput = item.toHash;
                hashType = item.type;
                // The row is created here but added by the UI thread on code 2, so the grid is
                // only changed from the UI thread.
                rowAdd = tblOfResult.NewRow();
                // The number comes from the current row count, so numbering continues after
                // earlier runs and restarts at 1 after Clear. With three rows already in the
                // table, this row gets 4.
                rowAdd["Number"] = tblOfResult.Rows.Count + 1;
                // Any type other than file is labelled Text; btnCMrerun_Click reads this label
                // back to rebuild the input.
                if (hashType == hashToType.file)
                {
                    rowAdd["Type"] = "File";
                }
                else
                {
                    rowAdd["Type"] = "Text";
                }
                rowAdd["Input"] = item.toHash;
                // Code 2 is posted before any hash worker starts, so the row is already in the
                // table when its result cells are written.
                bgwMain.ReportProgress(2);
                // Code 3 carries the status text in UserState, which the UI thread shows in
                // lbCalcResultTo.
                bgwMain.ReportProgress(3, "Working on: " + item.toHash);

                // One worker is started per ticked algorithm; since all run on the same item at
                // once, only the workers in hashToCheck do work for this item.
                foreach (string hashChoice in hashToCheck)
                {
                    switch(hashChoice)
                    {
                        case "MD5":
                            // RunWorkerAsync throws when the worker is still busy; the exception
                            // is ignored and that algorithm's cell stays empty for this item.
                            try { bgwMD5.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "MD4":
                            try { bgwMD4.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "SHA1":
                            try { bgwSHA1.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "SHA256":
                            try { bgwSHA256.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "SHA384":
                            try { bgwSHA384.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "SHA512":
                            try { bgwSHA512.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "Tiger":
                            try { bgwTiger.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "CRC32":
                            try { bgwCRC32.RunWorkerAsync(); }
                            catch { }

                            break;
                        case "RIPEMD160":
                            try { bgwRIPEMD160.RunWorkerAsync(); }
                            catch { }

                            break;
                    }
                }

                // The condition holds while any of the nine workers is busy: the first part is
                // true while one of eight is busy and the RIPEMD160 test covers the ninth. With
                // only MD5 busy, it reads true and the loop keeps waiting.
                while (
                        !((!bgwMD5.IsBusy)
                            && (!bgwMD4.IsBusy)
                            && (!bgwSHA1.IsBusy)
                            && (!bgwSHA256.IsBusy)
                            && (!bgwSHA384.IsBusy)
                            && (!bgwSHA512.IsBusy)
                            && (!bgwTiger.IsBusy)
                            && (!bgwCRC32.IsBusy)
                        )
                        || (bgwRIPEMD160.IsBusy)
                    )
                {
                    //for stopping
                        if (stopPressed)
                        {
                            // CancelAsync is requested on every worker each pass while Stop is
                            // pressed; the loop keeps waiting until each one has become idle.
                            try { bgwMD5.CancelAsync(); }
                            catch { }
                            try { bgwMD4.CancelAsync(); }
                            catch { }
                            try { bgwSHA1.CancelAsync(); }
                            catch { }
                            try { bgwSHA256.CancelAsync(); }
                            catch { }
                            try { bgwSHA384.CancelAsync(); }
                            catch { }
                            try { bgwSHA512.CancelAsync(); }
                            catch { }
                            try { bgwTiger.CancelAsync(); }
                            catch { }
                            try { bgwRIPEMD160.CancelAsync(); }
                            catch { }
                            try { bgwCRC32.CancelAsync(); }
                            catch { }
                        }
                    // Polls every 100 ms instead of blocking on an event.
                    System.Threading.Thread.Sleep(100);             
                }
                // wait until the UI thread has written this item's results to rowAdd, before the next item replaces it
                Dispatcher.Invoke(new Action(() => { }), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        #region progress changed
        /// <summary>
        /// Runs on the UI thread for every code posted through bgwMain. Codes 1 to 4 drive the
        /// overall run; each algorithm uses a block of ten, where base shows its progress
        /// indicator, base plus 1 hides it, base plus 2 writes the result and base plus 3 writes
        /// the failure text. For SHA256 the base is 50, so 52 writes resSHA256.Hashresult into the
        /// SHA256 cell.
        /// </summary>
        private void bgwMain_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            switch (e.ProgressPercentage)
            {
                case 1:// main start
                    btnStop.IsEnabled = true;
                    btnClearTable.IsEnabled = false; 
                    break;
                case 2: // add row to table
                    try 
                    {
                        // Adding the row makes it visible in the grid at once; any error while
                        // adding it is ignored.
                        tblOfResult.Rows.Add(rowAdd);
                    }catch { }
                    break;
                case 3: // over all work current
                    // UserState holds the "Working on" text built in doGeneralWorkers.
                    lbCalcResultTo.Content = e.UserState;
                    lbCalcResultTo.Visibility = System.Windows.Visibility.Visible;
                    break;
                // Code 4 ends a run: Calculate, Clear, the drop area and the grid are re-enabled,
                // Stop is disabled, and both stop flags are cleared for the next run.
                case 4: // finish all
                    try
                    {
                        btnCalc.IsEnabled = true;
                    }catch { }
                    try
                    {
                        // The catch repeats the same assignment as the try, so a failure is not
                        // silently skipped.
                        gridControls.IsEnabled = true;
                    }
                    catch { gridControls.IsEnabled = true; }

                    try
                    {
                        btnStop.IsEnabled = false;
                        // Clearing stopPressed here lets the next run start without an earlier
                        // Stop ending it at once.
                        stopPressed = false;
                        btnClearTable.IsEnabled = true;
                    }
                    catch { }

                    try
                    {
                        isCancelPressed = false;
                        lbCalcResultTo.Visibility = System.Windows.Visibility.Hidden;
                    }catch { }
                    try
                    {
                        dataGrid1.IsEnabled = true;
                        brdrop1.IsEnabled = true;
                        brdrop2.IsEnabled = true;
                        tbDrop.IsEnabled = true;
                    }catch { }
                    break;
                  #region MD5
                // Codes 20 and 21 are sent by bgwMD5 itself at start and by its completion handler
                // at the end, so the indicator is visible only while MD5 is being computed.
                case 20: //MD5 progress mode
                    progbarMD5.Visibility = System.Windows.Visibility.Visible;
                    progtextMD5.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 21: //MD5 normal mode
                    progbarMD5.Visibility = System.Windows.Visibility.Hidden;
                    progtextMD5.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 22: // start writing result to table
                    try
                    {
                        // Only the MD5 result write is wrapped; if storing the value fails, the
                        // cell gets "FAIL: " followed by the exception message.
                        rowAdd["MD5"] = resMD5.Hashresult;
                    }
                    catch (Exception exc)
                    {
                        rowAdd["MD5"] = "FAIL: " + exc.Message;
                    }
                    break;
                case 23:
                    // errorMessage comes from the hashResult returned by hashGetter.getChecksum
                    // when isSucceed is false.
                    rowAdd["MD5"] = "FAIL: " +  resMD5.errorMessage;
                    break;
                  #endregion //MD5
                 
                #region MD4
                case 30: //MD4 progress mode
                    progbarMD4.Visibility = System.Windows.Visibility.Visible;
                    progtextMD4.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 31: //MD4 normal mode
                    progbarMD4.Visibility = System.Windows.Visibility.Hidden;
                    progtextMD4.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 32: // start writing result to table
                    // Unlike MD5, this write has no try block, so any failure here reaches the
                    // dispatcher.
                    rowAdd["MD4"] = resMD4.Hashresult;
                    break;
                case 33:
                    rowAdd["MD4"] = "FAIL: " + resMD4.errorMessage;
                    break;
                #endregion //MD4

                #region SHA1
                case 40: //SHA1 progress mode
                    progbarSHA1.Visibility = System.Windows.Visibility.Visible;
                    progtextSHA1.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 41: //SHA1 normal mode
                    progbarSHA1.Visibility = System.Windows.Visibility.Hidden;
                    progtextSHA1.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 42: // start writing result to table
                    // The value lands in rowAdd, the row of the item still being processed,
                    // because doGeneralWorkers waits for this write before replacing rowAdd.
                    rowAdd["SHA1"] = resSHA1.Hashresult;                    
                    break;
                case 43:
                    rowAdd["SHA1"] = "FAIL: " + resSHA1.errorMessage;                    
                    break;
                #endregion //SHA1

                #region SHA256
                case 50: //SHA256 progress mode
                    progbarSHA256.Visibility = System.Windows.Visibility.Visible;
                    progtextSHA256.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 51: //SHA256 normal mode
                    progbarSHA256.Visibility = System.Windows.Visibility.Hidden;
                    progtextSHA256.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 52: // start writing result to table
                    rowAdd["SHA256"] = resSHA256.Hashresult;                    
                    break;
                case 53:
                    rowAdd["SHA256"] = "FAIL: " + resSHA256.errorMessage;                    
                    break;
                #endregion //SHA256

                #region SHA384
                case 60: //SHA384 progress mode
                    progbarSHA384.Visibility = System.Windows.Visibility.Visible;
                    progtextSHA384.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 61: //SHA384 normal mode
                    progbarSHA384.Visibility = System.Windows.Visibility.Hidden;
                    progtextSHA384.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 62: // start writing result to table
                    // SHA384, SHA512, RIPEMD160 and Tiger cells have columns only when
                    // isFreeVersion is false.
                    rowAdd["SHA384"] = resSHA384.Hashresult;                    
                    break;
                case 63:
                    rowAdd["SHA384"] = "FAIL: " + resSHA384.errorMessage;                    
                    break;
                #endregion //SHA384

                #region SHA512
                case 70: //SHA512 progress mode
                    progbarSHA512.Visibility = System.Windows.Visibility.Visible;
                    progtextSHA512.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 71: //SHA512 normal mode
                    progbarSHA512.Visibility = System.Windows.Visibility.Hidden;
                    progtextSHA512.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 72: // start writing result to table
                    rowAdd["SHA512"] = resSHA512.Hashresult;                    
                    break;
                case 73:
                    rowAdd["SHA512"] = "FAIL: " + resSHA512.errorMessage;                    
                    break;
                #endregion //SHA512

                #region Tiger
                case 80: //Tiger progress mode
                    progbarTiger.Visibility = System.Windows.Visibility.Visible;
                    progtextTiger.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 81: //Tiger normal mode
                    progbarTiger.Visibility = System.Windows.Visibility.Hidden;
                    progtextTiger.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 82: // start writing result to table
                    rowAdd["Tiger"] = resTiger.Hashresult;                    
                    break;
                case 83:
                    rowAdd["Tiger"] = "FAIL: " + resTiger.errorMessage;                    
                    break;
                #endregion //Tiger

                #region CRC32
                case 90: //CRC32 progress mode
                    progbarCRC32.Visibility = System.Windows.Visibility.Visible;
                    progtextCRC32.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 91: //CRC32 normal mode
                    progbarCRC32.Visibility = System.Windows.Visibility.Hidden;
                    progtextCRC32.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 92: // start writing result to table
                    // CRC32 uses the same pattern as the others, with 90 to 93 as its codes.
                    rowAdd["CRC32"] = resCRC32.Hashresult;                    
                    break;
                case 93:
                    rowAdd["CRC32"] = "FAIL: " + resCRC32.errorMessage;                    
                    break;
                #endregion //CRC32
                #region RIPEMD160
                case 100: //RIPEMD160 progress mode
                    progbarRIPEMD160.Visibility = System.Windows.Visibility.Visible;
                    progtextRIPEMD160.Visibility = System.Windows.Visibility.Visible;
                    break;
                case 101: //RIPEMD160 normal mode
                    progbarRIPEMD160.Visibility = System.Windows.Visibility.Hidden;
                    progtextRIPEMD160.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 102: // start writing result to table
                    rowAdd["RIPEMD160"] = resRIPEMD160.Hashresult;                    
                    break;
                case 103:
                    rowAdd["RIPEMD160"] = "FAIL: " + resRIPEMD160.errorMessage;                    
                    break;
                #endregion RIPEMD160
            }
        }

        #endregion //progress changed
        #endregion // bgwMain_DoWork

        #region initWorkers
        /// <summary>
        /// Creates a fresh set of workers for each run so handlers from earlier runs do not pile up
        /// on reused workers; it must run before bgwMain.RunWorkerAsync and before any hash worker
        /// is started.
        /// </summary>
        private void initWorkers()
        {
            #region bgwMD4

            // Each hash worker gets DoWork and RunWorkerCompleted handlers but no ProgressChanged
            // handler; its progress goes through bgwMain instead.
            bgwMD4 = new System.ComponentModel.BackgroundWorker();

            bgwMD4.WorkerReportsProgress = true;
            bgwMD4.WorkerSupportsCancellation = true;
            bgwMD4.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwMD4_RunWorkerCompleted);
            bgwMD4.DoWork += new DoWorkEventHandler(bgwMD4_DoWork);
            #endregion //bgwMD4

            #region bgwMD5

            bgwMD5 = new System.ComponentModel.BackgroundWorker();

            bgwMD5.WorkerReportsProgress = true;
            bgwMD5.WorkerSupportsCancellation = true;
            bgwMD5.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwMD5_RunWorkerCompleted);
            bgwMD5.DoWork += new DoWorkEventHandler(bgwMD5_DoWork);
            #endregion //bgwMD5
              
            #region bgwSHA1

            bgwSHA1 = new System.ComponentModel.BackgroundWorker();

            bgwSHA1.WorkerReportsProgress = true;
            bgwSHA1.WorkerSupportsCancellation = true;
            bgwSHA1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSHA1_RunWorkerCompleted);
            bgwSHA1.DoWork += new DoWorkEventHandler(bgwSHA1_DoWork);
            #endregion //bgwSHA1
            
            #region bgwSHA256

            bgwSHA256 = new System.ComponentModel.BackgroundWorker();

            bgwSHA256.WorkerReportsProgress = true;
            bgwSHA256.WorkerSupportsCancellation = true;
            bgwSHA256.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSHA256_RunWorkerCompleted);
            bgwSHA256.DoWork += new DoWorkEventHandler(bgwSHA256_DoWork);
            #endregion //bgwSHA256
            #region bgwSHA384

            bgwSHA384 = new System.ComponentModel.BackgroundWorker();

            bgwSHA384.WorkerReportsProgress = true;
            bgwSHA384.WorkerSupportsCancellation = true;
            bgwSHA384.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSHA384_RunWorkerCompleted);
            bgwSHA384.DoWork += new DoWorkEventHandler(bgwSHA384_DoWork);
            #endregion //bgwSHA384

            #region bgwSHA512

            bgwSHA512 = new System.ComponentModel.BackgroundWorker();

            bgwSHA512.WorkerReportsProgress = true;
            bgwSHA512.WorkerSupportsCancellation = true;
            bgwSHA512.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwSHA512_RunWorkerCompleted);
            bgwSHA512.DoWork += new DoWorkEventHandler(bgwSHA512_DoWork);
            #endregion //bgwSHA512
            #region bgwRIPEMD160

            bgwRIPEMD160 = new System.ComponentModel.BackgroundWorker();

            bgwRIPEMD160.WorkerReportsProgress = true;
            bgwRIPEMD160.WorkerSupportsCancellation = true;
            bgwRIPEMD160.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwRIPEMD160_RunWorkerCompleted);
            bgwRIPEMD160.DoWork += new DoWorkEventHandler(bgwRIPEMD160_DoWork);
            #endregion //bgwRIPEMD160
            #region bgwCRC32

            bgwCRC32 = new System.ComponentModel.BackgroundWorker();

            bgwCRC32.WorkerReportsProgress = true;
            bgwCRC32.WorkerSupportsCancellation = true;
            bgwCRC32.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwCRC32_RunWorkerCompleted);
            bgwCRC32.DoWork += new DoWorkEventHandler(bgwCRC32_DoWork);
            #endregion //bgwCRC32
            #region bgwTiger

            bgwTiger = new System.ComponentModel.BackgroundWorker();

            bgwTiger.WorkerReportsProgress = true;
            bgwTiger.WorkerSupportsCancellation = true;
            bgwTiger.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwTiger_RunWorkerCompleted);
            bgwTiger.DoWork += new DoWorkEventHandler(bgwTiger_DoWork);
            #endregion //bgwTiger

            #region bgwMain

            // bgwMain is created last and is the only worker with a ProgressChanged handler, which
            // carries every code the UI reacts to.
            bgwMain = new System.ComponentModel.BackgroundWorker();

            bgwMain.WorkerReportsProgress = true;
            bgwMain.WorkerSupportsCancellation = true;
            bgwMain.ProgressChanged += new ProgressChangedEventHandler(bgwMain_ProgressChanged);
            bgwMain.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgwMain_RunWorkerCompleted);
            bgwMain.DoWork += new DoWorkEventHandler(bgwMain_DoWork);
            #endregion //bgwMain

        }
        #endregion //initWorkers


        #region hash workers

        /// <summary>
        /// Runs on the UI thread because doGeneralWorkers started bgwMD5 under the dispatcher's
        /// synchronization context; it hides the indicator and posts code 22 or 23 depending on
        /// resMD5.isSucceed.
        /// </summary>
        private void bgwMD5_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The ReportProgress calls are inside the try, so an exception from posting them
                // is swallowed.
                bgwMain.ReportProgress(21);
                if (resMD5.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(22);
                }
                else
                {
                    bgwMain.ReportProgress(23);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on a pool thread: shows the indicator through code 20, then hashes currentInput
        /// with MD5 and stores the hashResult in resMD5 for the completion handler.
        /// </summary>
        private void bgwMD5_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(20);
            bool isFile = false;
            // hashType is read from the shared field, which stays fixed until every hash worker
            // for this item is idle.
            if (hashType == hashToType.file)
                 isFile = true;

            // The full result object, including success flag, value and error message, replaces
            // resMD5; nothing is written to the table from this thread.
            resMD5 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.md5);
        }

        /// <summary>
        /// Posts 31, then 32 on success or 33 on failure, so the MD4 indicator is hidden before the
        /// cell is written.
        /// </summary>
        private void bgwMD4_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(31);
                if (resMD4.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(32);
                }
                else
                {
                    bgwMain.ReportProgress(33);
                }
            }
            catch { }

        }

        /// <summary>
        /// Same steps as the MD5 worker with codes starting at 30 and the md4 algorithm.
        /// </summary>
        private void bgwMD4_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(30);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resMD4 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.md4);
        }

        #region SHA1 to RIPEMD160 workers
        /// <summary>
        /// Posts 41, then 42 or 43 from resSHA1.isSucceed.
        /// </summary>
        private void bgwSHA1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(41);
                if (resSHA1.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(42);
                }
                else
                {
                    bgwMain.ReportProgress(43);
                }
            }
            catch { }

        }

        /// <summary>
        /// Hashes the shared input with SHA1; codes start at 40.
        /// </summary>
        private void bgwSHA1_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(40);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resSHA1 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.sha1);
        }

        /// <summary>
        /// Posts 51, then 52 or 53 from resSHA256.isSucceed.
        /// </summary>
        private void bgwSHA256_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(51);
                if (resSHA256.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(52);
                }
                else
                {
                    bgwMain.ReportProgress(53);
                }
            }
            catch { }
        }

        /// <summary>
        /// Hashes the shared input with SHA256; codes start at 50.
        /// </summary>
        private void bgwSHA256_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(50);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resSHA256 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.sha256);
        }

        /// <summary>
        /// Posts 61, then 62 or 63 from resSHA384.isSucceed.
        /// </summary>
        private void bgwSHA384_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(61);
                if (resSHA384.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(62);
                }
                else
                {
                    bgwMain.ReportProgress(63);
                }
            }
            catch { }
        }

        /// <summary>
        /// Hashes the shared input with SHA384; codes start at 60.
        /// </summary>
        private void bgwSHA384_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(60);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resSHA384 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.sha384);
        }

        /// <summary>
        /// Posts 71, then 72 or 73 from resSHA512.isSucceed.
        /// </summary>
        private void bgwSHA512_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(71);
                if (resSHA512.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(72);
                }
                else
                {
                    bgwMain.ReportProgress(73);
                }
            }
            catch { }
        }

        /// <summary>
        /// Hashes the shared input with SHA512; codes start at 70.
        /// </summary>
        private void bgwSHA512_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(70);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resSHA512 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.sha512);
        }

        /// <summary>
        /// Posts 81, then 82 or 83 from resTiger.isSucceed.
        /// </summary>
        private void bgwTiger_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(81);
                if (resTiger.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(82);
                }
                else
                {
                    bgwMain.ReportProgress(83);
                }
            }
            catch { }
        }

        /// <summary>
        /// Hashes the shared input with the tiger algorithm; codes start at 80.
        /// </summary>
        private void bgwTiger_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(80);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resTiger = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.tiger);
        }


        /// <summary>
        /// Posts 91, then 92 or 93 from resCRC32.isSucceed.
        /// </summary>
        private void bgwCRC32_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(91);
                if (resCRC32.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(92);
                }
                else
                {
                    bgwMain.ReportProgress(93);
                }
            }
            catch { }
        }

        /// <summary>
        /// Hashes the shared input with crc32; codes start at 90.
        /// </summary>
        private void bgwCRC32_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(90);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resCRC32 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.crc32);
        }


        /// <summary>
        /// Posts 101, then 102 or 103 from resRIPEMD160.isSucceed.
        /// </summary>
        private void bgwRIPEMD160_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                bgwMain.ReportProgress(101);
                if (resRIPEMD160.isSucceed)// data is ok
                {
                    bgwMain.ReportProgress(102);
                }
                else
                {
                    bgwMain.ReportProgress(103);
                }
            }
            catch { }

        }

        /// <summary>
        /// Hashes the shared input with ripemd160; codes start at 100.
        /// </summary>
        private void bgwRIPEMD160_DoWork(object sender, DoWorkEventArgs e)
        {
            bgwMain.ReportProgress(100);
            bool isFile = false;
            if (hashType == hashToType.file)
                isFile = true;

            resRIPEMD160 = hashGetter.getChecksum(currentInput, isFile, hashGetter.cryptoAlgorithm.ripemd160);
        }


        #endregion 

        #endregion

        #region about + clear + exit
        /// <summary>
        /// Only sets the flag; doGeneralWorkers reacts between items or within 100 ms inside its
        /// wait loop, and code 4 re-enables the controls when the run ends.
        /// </summary>
        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            stopPressed = true;
            btnStop.IsEnabled = false;
        }

        /// <summary>
        /// Text mode has nothing to browse for, so the browse button is disabled; rbFile_Checked
        /// and rbFolder_Checked enable it again.
        /// </summary>
        private void rbText_Checked(object sender, RoutedEventArgs e)
        {
            try { this.btnBrowseFolderOrFile.IsEnabled = false; }
            catch { }
        }

        /// <summary>
        /// Fills the text box with a path chosen in a dialog that matches the input mode;
        /// cancelling leaves the text unchanged, and Text mode opens nothing.
        /// </summary>
        private void btnBrowseFolderOrFile_Click(object sender, RoutedEventArgs e)
        {
            if (rbFile.IsChecked == true)
            {
                // The WPF file dialog allows one file, since the text box holds a single path.
                Microsoft.Win32.OpenFileDialog openFileDialog1 = new Microsoft.Win32.OpenFileDialog();
                openFileDialog1.Multiselect = false;
                openFileDialog1.Title = "Select file to calculate checksum";
                bool? result = openFileDialog1.ShowDialog();
                if (result == true)
                {
                    tbFile.Text = openFileDialog1.FileName;
                };

            }
            else
            {
                if (rbFolder.IsChecked == true)
                {
                    // Folder picking uses the Windows Forms dialog, which is why that namespace is
                    // imported.
                    System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
                    // Browsing starts at the computer root, and the dialog cannot create new
                    // folders.
                    folderBrowserDialog1.RootFolder = System.Environment.SpecialFolder.MyComputer;
                    folderBrowserDialog1.ShowNewFolderButton = false;
                    folderBrowserDialog1.Description = "Select folder to calculate checksum";

                    if (folderBrowserDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                            tbFile.Text = folderBrowserDialog1.SelectedPath;
                    }
                }
            }
        }

        private void rbFile_Checked(object sender, RoutedEventArgs e)
        {
            try { this.btnBrowseFolderOrFile.IsEnabled = true; }
            catch { }

        }

        private void rbFolder_Checked(object sender, RoutedEventArgs e)
        {
            try { this.btnBrowseFolderOrFile.IsEnabled = true; }
            catch { }
        }

        /// <summary>
        /// Both the toolbar button and the grid context menu use saveToCSV, so the output is the
        /// same either way.
        /// </summary>
        private void btnSaveToCSV_Click(object sender, RoutedEventArgs e)
        {
            saveToCSV();
        }
        /// <summary>
        /// Writes the whole result table, not only the selected rows, as comma-separated text with
        /// a header row of column names.
        /// </summary>
        private void saveTblToCSV(string fileName)
        {


            var sb = new StringBuilder();

            // Header names are joined without quoting; none of the column names set in
            // initDataTableOfResult contain a comma.
            IEnumerable<string> columnNames = tblOfResult.Columns.Cast<DataColumn>().
                                              Select(column => column.ColumnName);
            sb.AppendLine(string.Join(",", columnNames));

            foreach (DataRow row in tblOfResult.Rows)
            {
                // an input with a comma, quote or line break is quoted, so its row keeps its columns
                IEnumerable<string> fields = row.ItemArray.Select(field => field.ToString())
                    .Select(text => text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? text : "\"" + text.Replace("\"", "\"\"") + "\"");
                // Empty cells become empty fields, so a row keeps one field per column even when
                // an algorithm was not run.
                sb.AppendLine(string.Join(",", fields));
            }

            // WriteAllText replaces any existing file; errors rise to saveToCSV, which shows them
            // in a message box.
            System.IO.File.WriteAllText(fileName, sb.ToString());
        }

        private void btnSaveToXML_Click(object sender, RoutedEventArgs e)
        {
            // XML export goes through saveToXML, shared with the context menu.
            saveToXML();
        }

        /// <summary>
        /// Copies the selected grid rows as plain text: each cell followed by a space and each row
        /// ended by a newline. A row 1, a.txt, File with one MD5 value becomes "1 a.txt File
        /// &lt;md5&gt; " then "\n"; any error, including a failed clipboard call, is ignored.
        /// </summary>
        private void btnCMCopy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string copyText = "";
                // SelectedItems holds DataRowView objects because the grid is bound to the table's
                // DefaultView.
                foreach (System.Data.DataRowView item in this.dataGrid1.SelectedItems)
                {
                    for (int i = 0; i < item.Row.ItemArray.Count(); i++)
                    {
                        // Every column is copied, including empty ones, so gaps show up as doubled
                        // spaces.
                        copyText += (item.Row.ItemArray[i].ToString()) + " ";
                    }
                    copyText += "\n";
                }
            
                System.Windows.Clipboard.SetText(copyText);
            }
            catch { }
        }

        private void btnCMsavetoCSV_Click(object sender, RoutedEventArgs e)
        {
            saveToCSV();
        }

        private void btnCMsavetoXML_Click(object sender, RoutedEventArgs e)
        {
            saveToXML();
        }


        private void saveToXML()
        {
            try
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "XML File|*.xml";
                dlg.Title = "Save result to XML file";
                // The dialog's return value is not checked; cancelling leaves FileName empty, and
                // the test below then skips writing.
                dlg.ShowDialog();

                if (dlg.FileName != "")
                {
                    // WriteXml stores the rows under the table name Hash_Result set when
                    // tblOfResult was created.
                    tblOfResult.WriteXml(dlg.FileName);
                }
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("Failed to save file to XML!\nMessage: " + exc.Message, "Failed save", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Same flow as saveToXML but writes through saveTblToCSV; any failure is shown in a
        /// message box instead of being thrown.
        /// </summary>
        private void saveToCSV()
        {
            try
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "CSV File|*.csv";
                dlg.Title = "Save result to CSV file";
                dlg.ShowDialog();

                // An empty FileName means the dialog was cancelled, so nothing is written.
                if (dlg.FileName != "")
                {
                    saveTblToCSV(dlg.FileName);
                }
            }
            catch (Exception exc)
            {
                System.Windows.MessageBox.Show("Failed to save file to CSV!\nMessage: " + exc.Message, "Failed save", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        private void btnClearTable_Click(object sender, RoutedEventArgs e)
        {
            // Clear is disabled by code 1 during a run and re-enabled by code 4, so the table is
            // not cleared while rows are being filled.
            clearTable();

        }
        private void clearTable()
        {
            // Removes all rows but keeps the columns; the next row is numbered 1 because numbering
            // uses the row count.
            tblOfResult.Clear();
        }
        private void btnCMclear_Click(object sender, RoutedEventArgs e)
        {
            clearTable();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Ends the process at once, including any running workers, without the usual window
            // closing steps.
            System.Environment.Exit(0);
        } 
        #endregion // about + clear + exit

        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            // The about box receives this window and is shown modally.
            WPFAboutBox1 wndWPFAboutBox1 = new WPFAboutBox1(this);
            wndWPFAboutBox1.ShowDialog();                
        }

        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // The settings window is modal; its results are read once it closes.
            mSettings.mSettings wndSettings = new mSettings.mSettings();
            wndSettings.Owner = this;
            wndSettings.ShowDialog();
            // The dock state is applied only when the settings window reports a change, so a
            // manual move is not undone.
            if (wndSettings.isWindowStateSelectionChanged)
            {
                dockWindow(wndSettings.selectedWindowState);
            }
            // Keep on top is applied after every settings session, whether or not it changed.
            if (wndSettings.cbKeepOnTop.IsChecked == true)
                pinWindow(true);
            else
                pinWindow(false);
        }


        /// <summary>
        /// Hashes the selected grid rows again with the currently ticked algorithms, adding new
        /// rows rather than updating the old ones.
        /// </summary>
        private void btnCMrerun_Click(object sender, RoutedEventArgs e)
        {
            // A fresh list replaces the previous run's inputs; with no rows selected, the run
            // starts with no inputs and ends at once.
            hashInput = new List<hasher>();
            
            // Same algorithm guard as checkInputReady and dropImage_Drop.
            if(
                cbcrc32.IsChecked == false
                && cbmd4.IsChecked == false 
                && cbmd5.IsChecked == false
                && cbripemd160.IsChecked == false
                && cbsha1.IsChecked == false
                && cbsha256.IsChecked == false
                && cbsha384.IsChecked == false
                && cbsha512.IsChecked == false
                && cbtiger.IsChecked == false
                )
                {
                    System.Windows.MessageBox.Show("You must select at least one hash algorithm to calculate checksum", "Hash algorithm not selected", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // Input and Type are read back from the row, so a file row is hashed from its path
                // again and reflects the file as it is now.
                foreach (System.Data.DataRowView item in this.dataGrid1.SelectedItems)
                {
                    hasher inp = new hasher();
                    inp.toHash = item.Row["Input"].ToString();

                    // Matching is case-insensitive on the label written in doGeneralWorkers;
                    // anything other than file is treated as text.
                    if (item.Row["Type"].ToString().ToLower() == "file")
                    {
                        inp.type = hashToType.file;
                    }
                    else
                    {
                        inp.type = hashToType.text;
                    }
                    hashInput.Add(inp);
                }
                
                // Unlike btnCalc_Click, the drop area is left enabled while this run starts.
                try { gridControls.IsEnabled = false; }
                catch { }

                isCancelPressed = false;
                btnCalc.IsEnabled = false;
                btnStop.IsEnabled = false;

                // Same start order as the other two entry points: algorithm list, fresh workers,
                // then bgwMain.
                initListToCheck();
                initWorkers();
                bgwMain.RunWorkerAsync();

                try { gridControls.IsEnabled = true; }
                catch { }
          
        }

        #region hasher
        /// <summary>
        /// One input to hash: a path or literal text plus its kind, defaulting to an empty string
        /// treated as a file.
        /// </summary>
        private class hasher
        {
            public string toHash = "";
            public hashToType type = hashToType.file;
        }
        #endregion


        /// <summary>
        /// Sets the window's position and size for a named dock state and ticks the matching menu
        /// item while unticking the rest. Names are lowercased, so "TopRight" works; "default" and
        /// any unknown name give the same 150,150 layout.
        /// </summary>
        private void dockWindow(string dockingState)
        {
            switch (dockingState.ToLower())
            {
                // The default layout puts the window at 150,150 and makes it 50 units taller than
                // its minimum size.
                case "default":
                    btnDockBottom.IsChecked = false;
                    btnDockFill.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = true;


                    this.WindowState = WindowState.Normal;
                    this.Left = 150;
                    this.Top = 150;
                    this.Height = (MinHeight + 50);
                    this.Width = MinWidth;
                    break;
                case "left":
                    btnDockBottom.IsChecked = false;
                    btnDockFill.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = false;
                    btnDockLeft.IsChecked = true;

                    this.WindowState = WindowState.Normal;
                    this.Left = 0;
                    this.Top = 0;
                    // Height is taken from the primary screen's working area, so the window spans
                    // from the top down to the taskbar.
                    this.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height;
                    this.Width = MinWidth;

                    break;
                case "topleft":
                    btnDockBottom.IsChecked = false;
                    btnDockFill.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = true;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = false;

                    this.WindowState = WindowState.Normal;
                    this.Left = 0;
                    this.Top = 0;
                    this.Height = (MinHeight);
                    this.Width = (MinWidth);

                    break;
                case "top":
                    btnDockBottom.IsChecked = false;
                    btnDockFill.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = true;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = false;

                    this.WindowState = WindowState.Normal;
                    this.Left = 0;
                    this.Top = 0;
                    this.Height = MinHeight;
                    this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;

                    break;
                case "topright":
                    btnDockBottom.IsChecked = false;
                    btnDockFill.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = true;
                    btnDockDefault.IsChecked = false;

                    this.WindowState = WindowState.Normal;
                    // The right edge lines up with the primary screen. With a 1920-wide screen and
                    // a MinWidth of 400, Left becomes 1520.
                    this.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - MinWidth);
                    this.Top = 0;
                    this.Height = MinHeight;
                    this.Width = MinWidth;

                    break;
                case "right":
                    btnDockBottom.IsChecked = false;
                    btnDockFill.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = false;
                    btnDockRight.IsChecked = true;
                    // Width is set before WindowState here, unlike the other cases; the resulting
                    // size and position are the same.
                    this.Width = (MinWidth);


                    this.WindowState = WindowState.Normal;
                    this.Left = (System.Windows.SystemParameters.PrimaryScreenWidth - MinWidth);
                    this.Top = 0;
                    this.Height = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height);

                    break;
                case "bottom":
                    btnDockFill.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = false;
                    btnDockBottom.IsChecked = true;

                    this.WindowState = WindowState.Normal;
                    this.Left = 0;
                    // Top is the working area's bottom minus MinHeight, so the window's lower edge
                    // sits on the bottom of the working area.
                    this.Top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - MinHeight);
                    this.Height = MinHeight;
                    this.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width;

                    break;
                case "fill":
                    btnDockBottom.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = false;
                    btnDockFill.IsChecked = true;

                    // Fill maximizes instead of setting a size, so the Normal-state size and
                    // position stay as they were.
                    this.WindowState = WindowState.Maximized;
                    break;
                default:
                    btnDockBottom.IsChecked = false;
                    btnDockFill.IsChecked = false;
                    btnDockLeft.IsChecked = false;
                    btnDockRight.IsChecked = false;
                    btnDockTop.IsChecked = false;
                    btnDockTopLeft.IsChecked = false;
                    btnDockTopRight.IsChecked = false;
                    btnDockDefault.IsChecked = true;

                    this.WindowState = WindowState.Normal;
                    this.Left = 150;
                    this.Top = 150;
                    this.Height = (MinHeight + 50);
                    this.Width = MinWidth;
                    break;
            }
        }

        private void btnDock_Checked(object sender, RoutedEventArgs e)
        {
            // The sender must be a MenuItem whose Tag holds a dock name; a missing Tag makes
            // ToString throw, and the exception is ignored, so nothing moves.
            System.Windows.Controls.MenuItem mnu = (System.Windows.Controls.MenuItem)sender;
            try
            {
                dockWindow(mnu.Tag.ToString());
                
            }
            catch { }
            
        }

        /// <summary>
        /// Checking and unchecking the menu item and clicking the pin button all end up in
        /// pinWindow.
        /// </summary>
        private void btnMenuKeepOnTop_Checked(object sender, RoutedEventArgs e)
        {
            pinWindow(true);
        }

        private void btnPin_Click(object sender, RoutedEventArgs e)
        {
            // Toggles from the stored flag instead of reading Topmost.
            pinWindow(!isPinned);
        }

        /// <summary>
        /// Keeps isPinned, Topmost, the pin image, its tooltip and the menu check mark in step.
        /// </summary>
        private void pinWindow(bool isPin)
        {
            isPinned = isPin;
            this.Topmost = isPinned;
            if (isPin)
            {
                Uri uri = new Uri("/MD5CHECKSUM2;component/Images/pinned.png", UriKind.Relative);
                imgpin.Source = new BitmapImage(uri);
                btnPin.ToolTip = "Unpin this Window";
                // Setting IsChecked raises the menu's Checked or Unchecked handler only when the
                // value changes, so the call back into pinWindow from there does not repeat.
                btnMenuKeepOnTop.IsChecked = true;
            }
            else
            {
                Uri uri = new Uri("/MD5CHECKSUM2;component/Images/notpinned.png", UriKind.Relative);
                imgpin.Source = new BitmapImage(uri);
                btnPin.ToolTip = "Pin this Window";
                btnMenuKeepOnTop.IsChecked = false;
            }
        }

        /// <summary>
        /// Unchecking the menu item unpins the window.
        /// </summary>
        private void btnMenuKeepOnTop_Unchecked(object sender, RoutedEventArgs e)
        {
            pinWindow(false);
        }

        /// <summary>
        /// Shows how many screens there are and whether the first two entries of Screen.AllScreens
        /// are the primary screen.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            string dispMsg = "number of screens:" + Screen.AllScreens.Count() + "\n";
            dispMsg += "Is 0 Primery?: "+ Screen.AllScreens[0].Primary.ToString()+ "\n";
            dispMsg += "Is 1 Primery?: "+ Screen.AllScreens[1].Primary.ToString()+"\n";
            System.Windows.MessageBox.Show(dispMsg);
        }

        /// <summary>
        /// Shows the primary working area's right edge, this window's Left and Width, and the
        /// primary screen width, the values used by the right-side dock layouts.
        /// </summary>
        private void button1_Click_1(object sender, RoutedEventArgs e)
        {
            System.Windows.MessageBox.Show("Screen Right: " + Screen.PrimaryScreen.WorkingArea.Right + "\nThis Left:" + Left.ToString() + "\nThis Width: " + this.Width + "\nPrimary Width: " + SystemParameters.PrimaryScreenWidth);

        }

        /// <summary>
        /// Opens a fixed web address through the shell's default handler; failures to start it are
        /// ignored.
        /// </summary>
        private void btnHomePage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string url = "http://vendor.example/all-hashes-generator/";
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url));

                e.Handled = true;
            }
            catch { }        
        }

        /// <summary>
        /// Opens the fixed help page address the same way; any error is ignored.
        /// </summary>
        private void btnHelpPage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string url = "http://vendor.example/all-hashes-generator-help/";
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url));

                e.Handled = true;
            }
            catch { }        
        }

        /// <summary>
        /// Opens the fixed quick start guide address the same way; any error is ignored.
        /// </summary>
        private void btnQuickStartGuide_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string url = "http://vendor.example/all-hashes-generator-quick-start-guide/";
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url));

                e.Handled = true;
            }
            catch { }        
        }

        /// <summary>
        /// Opens a fixed video page address the same way; e.Handled is set only when the start
        /// succeeds.
        /// </summary>
        private void btnYouTubePage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string url = "http://www.youtube.com/watch?v=VIDEO_ID&hd=15";
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(url));

                e.Handled = true;
            }
            catch { }        
        }
    }
}
