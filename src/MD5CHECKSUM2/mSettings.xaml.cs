/*
 * Settings dialog that shows three stored settings (keep-on-top, save-last-inputs and a
 * window-state keyword) and writes them back through settingsFileManager. The constructor fills
 * the controls from the file; Apply and OK save them; Restore recreates the settings file and
 * reloads. btnApply's enabled state marks unsaved edits: change handlers turn it on, while saving,
 * restoring and Window_Loaded turn it off. Window_Loaded must run after loadProperties, because
 * filling the combo box can fire SelectionChanged and mark the dialog as changed.
 */
using System.Windows;
using System.Windows.Controls;

namespace MD5CHECKSUM2.mSettings
{
    /// <summary>
    /// Interaction logic for mSettings.xaml
    /// </summary>
    public partial class mSettings : Window
    {
        /// <summary>
        /// Set to true in comboBox1_SelectionChanged and reset to false in Window_Loaded, so it
        /// records a selection made after the window has loaded.
        /// </summary>
        public bool isWindowStateSelectionChanged = false;
        /// <summary>
        /// Keyword for the combo box's last selection, produced by windowsStateIndexToString; it
        /// stays "default" until SelectionChanged fires.
        /// </summary>
        public string selectedWindowState = "default";

        public mSettings()
        {
            InitializeComponent();
            loadProperties();
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            saveProperties();
            btnApply.IsEnabled = false;

        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            saveProperties();
            this.Close();
        }

        private void btnRestoreToDefault_Click(object sender, RoutedEventArgs e)
        {
            // Only Yes acts; No, Cancel and closing the box all leave the settings unchanged.
            MessageBoxResult result = 
                MessageBox.Show("Are you sure you want to restore settings to default?", 
                "Restore Settings", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
            if (result == MessageBoxResult.Yes)
            {
                settingsFileManager.createNewSettingsFile();
                // Reloading can fire the combo box and checkbox change handlers and enable Apply,
                // so Apply is disabled again afterwards because the controls now match the file.
                loadProperties();
                btnApply.IsEnabled = false;
            }
        }

        private void loadProperties()
        {
            // The casts require the file to return a bool for these two keys and a string for
            // windowState; any other type throws InvalidCastException.
            cbKeepOnTop.IsChecked = (bool)settingsFileManager.getPropertyFromFile(settingsFileManager.mSettings.KeepOnTop);
            cbIsSaveLastSettings.IsChecked = 
                (bool)settingsFileManager.getPropertyFromFile(settingsFileManager.mSettings.IsSaveLastInputs);
            // An unknown keyword maps to index 0, so it is shown as "default".
            comboBox1.SelectedIndex = windowsStateStringToIndex((string)settingsFileManager.getPropertyFromFile(settingsFileManager.mSettings.windowState));
            setWindowsStateToolTip(comboBox1.SelectedIndex);
        }

        private void saveProperties()
        {
            settingsFileManager.setProperty(settingsFileManager.mSettings.IsSaveLastInputs, cbIsSaveLastSettings.IsChecked);
            settingsFileManager.setProperty(settingsFileManager.mSettings.KeepOnTop, cbKeepOnTop.IsChecked);
            settingsFileManager.setProperty(settingsFileManager.mSettings.windowState, windowsStateIndexToString(comboBox1.SelectedIndex));
        }

        private void cbIsSaveLastSettings_Checked(object sender, RoutedEventArgs e)
        {
            btnApply.IsEnabled = true;
        }

        private void cbIsSaveLastSettings_Unchecked(object sender, RoutedEventArgs e)
        {
            btnApply.IsEnabled = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The handlers are attached here, after loadProperties has already set the checkboxes,
            // so loading does not count as an edit.
            cbIsSaveLastSettings.Checked += cbIsSaveLastSettings_Checked;
            cbIsSaveLastSettings.Unchecked += cbIsSaveLastSettings_Unchecked;
            btnApply.IsEnabled = false;
            // Clears the flag that SelectionChanged may have set while the constructor loaded the
            // combo box.
            isWindowStateSelectionChanged = false;
        }

        private void comboBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            selectedWindowState = windowsStateIndexToString(comboBox1.SelectedIndex);
            isWindowStateSelectionChanged = true;

            btnApply.IsEnabled = true;
            setWindowsStateToolTip(comboBox1.SelectedIndex);
        }

        /// <summary>
        /// Must use the same order as comboBox1's items and as windowsStateIndexToString, e.g.
        /// "topright" gives 5, and 5 gives back "topright".
        /// </summary>
        private int windowsStateStringToIndex(string state)
        {
            switch (state)
            {
                case "default": 
                    return 0;
                case "fill":
                    return 1;
                case "left":
                    return 2;
                case "topleft":
                    return 3;
                case "top":
                    return 4;
                case "topright":
                    return 5;
                case "right":
                    return 6;
                case "bottom":
                    return 7;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Any other index, including -1 when nothing is selected, gives "default", so a saved
        /// value is always one of the eight keywords.
        /// </summary>
        private string windowsStateIndexToString(int index)
        {
            switch (index)
            {
                case 0:
                    return "default";
                case 1:
                    return "fill";
                case 2:
                    return "left";
                case 3:
                    return "topleft";
                case 4:
                    return "top";
                case 5:
                    return "topright";
                case 6:
                    return "right";
                case 7:
                    return "bottom";
                default:
                    return "default";
            }
        }

        /// <summary>
        /// Index -1 or any index above 7 falls to the generic "Windows Docking" tooltip.
        /// </summary>
        private void setWindowsStateToolTip(int index)
        {
            switch (index)
            {
                case 0:
                    comboBox1.ToolTip = "Windows Default";
                    break;
                case 1:
                    comboBox1.ToolTip = "Full Screen";
                    break;
                case 2:
                    comboBox1.ToolTip = "Left Docking";
                    break;
                case 3:
                    comboBox1.ToolTip = "Top-Left Docking";
                    break;
                case 4:
                    comboBox1.ToolTip = "Top Docking";
                    break;
                case 5:
                    comboBox1.ToolTip = "Top-Right Docking";
                    break;
                case 6:
                    comboBox1.ToolTip = "Right Docking";
                    break;
                case 7:
                    comboBox1.ToolTip = "Bottom Docking";
                    break;
                default:
                    comboBox1.ToolTip = "Windows Docking";
                    break;
            }
        }
    }
}
