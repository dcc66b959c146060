/*
 * Fills a help window with fixed text for the topic whose button was pressed. Each topic's Click
 * handler first empties six text blocks, then sets a title, an explanation and, for most topics, a
 * "Constraints" or "Disclaimer" heading with its detail text. Every topic handler also passes its
 * sender to OnButtonClicked, which keeps the last pressed button in expButton so that one button
 * at a time is shown as highlighted. When the window loads, it raises a Click on the element named
 * ReadZoneButton, so it opens with a topic already shown. A preview mouse-wheel handler makes a
 * scroll viewer move one line per wheel event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace SelmeLor
{
    /// <summary>
    /// Interaction logic for HelpWindow.xaml
    /// </summary>
    public partial class HelpWindow : Window
    {
        /// <summary>
        /// Holds the button that the last OnButtonClicked call highlighted, so the next call can
        /// set it back to light gray. It stays null until the first topic button is handled.
        /// </summary>
        private Button expButton;

        #region Constructors
        /// <summary>
        /// InitializeComponent must run first, because it creates the named text blocks that every
        /// handler below writes to.
        /// </summary>
        public HelpWindow()
        {
            InitializeComponent();
            // The null-forgiving operator only silences the nullable warning. The field is really
            // null here, and OnButtonClicked checks for null before it touches the previous
            // button.
            expButton = null!;
        }

        /// <summary>
        /// Shows a first topic by simulating a click rather than calling a handler directly. The
        /// same steps then run as for a real click: clear the blocks, highlight the button and fill
        /// the text.
        /// </summary>
        public void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // If no element has this name, FindName returns null and the RaiseEvent call on the
            // next line throws a NullReferenceException. If the element is not a Button, the cast
            // throws an InvalidCastException.
            Button readZoneButton = (Button)FindName("ReadZoneButton");
            // Raising ClickEvent on the button runs the Click handlers attached to it, with the
            // button as sender. OnButtonClicked depends on that, because it casts sender to
            // Button.
            readZoneButton.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each topic fills only some of the six blocks, so every handler calls this first. Without
        /// it, text from the previous topic would stay on screen. For example, choosing Clone Zone
        /// (which sets the disclaimer) and then Read Zone (which sets only the title and
        /// explanation) would leave Clone Zone's disclaimer showing.
        /// </summary>
        private void ClearTextBlocks()
        {
            expTextBlock.Text = ""; // Clear text to eliminate clutter
            constraintTextBlock.Text = "";
            disclaimerDetails.Text = "";
            // The heading blocks are emptied as well as the detail blocks, so no heading is left
            // above an empty section.
            title.Text = "";
            constraintTitle.Text = "";
            disclaimerText.Text = "";
        }

        #region Top Level Expander (Generic and specific zone functionality)
        /// <summary>
        /// The Read Zone topic sets only the title and the explanation. Its constraint and
        /// disclaimer sections stay empty after ClearTextBlocks.
        /// </summary>
        private void OnReadZoneButtonClicked(object sender, RoutedEventArgs e)
        {
            // Clearing comes before any new text is written, so this topic's own assignments below
            // are not wiped out.
            ClearTextBlocks();

            string titleText = "Read Zone";
            string expText = "In the Read functionality, the tool will communicate with the radio to query its cloneable information (clone enabled, number of cloneable zones, etc.), and then provide the user with a list of the cloneable zones stored in the radio. The user will then be able to select the cloneable zones that they would like to store to their PC. The tool will also indicate to the user the protected cloneable zones from the radio, and if the user would like to save one of those zones to their PC, they will need to provide the Protected Zone Password. Once the user has selected the zones to save on their PC, each selected zone will be read from the radio to acquire all of its fields. Each zone will be stored in its own file, which is in .xml format, to the directory that the user has provided in the tool’s settings.";

            // sender is the pressed button. Passing it on highlights it and moves the highlight
            // away from the previously chosen topic.
            OnButtonClicked(sender);

            // string.Format with no arguments returns the text unchanged as long as it holds no
            // braces. A literal { or } would throw a FormatException here, so any brace added to
            // these texts must be doubled.
            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);

            // Only these two blocks are written; the other four keep the empty text set by
            // ClearTextBlocks.
            title.Text = formattedText1;
            expTextBlock.Text = formattedExpText;
        }

        /// <summary>
        /// The Edit Zone topic has the same shape as Read Zone: a title and one explanation
        /// paragraph, with no constraint or disclaimer section.
        /// </summary>
        private void OnEditZoneButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Edit Zone";
            string expText = "The user will be able to edit a zone through the Edit functionality of the tool, where they will see a table containing all the editable fields, and can manipulate their values that are at the zone level or at the channel level. The edit behavior, in terms of constraints, will be a combiniation similar to how the radio handles edits during FPP, as well as some constraints found in CPS. For more details regarding edit behavior, click on an individual field in the Editable Fields Expander to see its constraints. The user will be able to save their changes by overriding the contents of the .xml file, or they can save their changes as a separate .xml file once they click the Save button.";

            // The highlight moves to this button before the text is replaced. Because both happen
            // in the same handler, the user sees them change together.
            OnButtonClicked(sender);

            // The same brace rule for string.Format applies to this longer paragraph.
            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);

            title.Text = formattedText1;
            expTextBlock.Text = formattedExpText;
        }

        /// <summary>
        /// The Clone Zone topic shows a title, an explanation and a disclaimer section. It uses the
        /// disclaimer pair of blocks, not the constraint pair, so the constraint heading stays
        /// blank.
        /// </summary>
        private void OnCloneZoneButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Clone Zone";
            string expText = "The Clone Functionality allows users to clone the source zones stored in their PC to a target radio. The user is directed to a screen where they will be able to see a list of all the source zones stored on their PC. From there, the user can read a target radio that they would like to perform clone operations to on the tool. A successful read operation shall lead to the tool displaying a second list containing the cloneable “target zones”, as well as a third list containing the original \"target zones\" for the user to keep track of changes made. The user will be able to “drag-and-drop” a source zone over a target zone to indicate that they would like to clone this zone onto their radio. In the event that the user “drag-and-drops” a source zone over a protected target zone, they will need to provide the Protected Zone Password in order for the tool to accept the changes. The tool will indicate to the user if a source zone that is going to be cloned to the target radio may contain channels with out of band frequencies, and the user will need to either “force allow” the source zone or restore back to the default target zone. The tool will also indicate to the user if two source zones contain different MPL Blocks, and the user will need to choose which MPL Block that they would like to clone to their target radio. Once the user has made their selections, the radio will enter “Clone Mode”, where the zones will be written to the radio, and upon successful completion, the radio will exit “Clone Mode”. The user will then be able to attach a new radio and repeat the clone process, and the tool will attempt to “auto-map” the source zones dragged to the new target zones provided.\r\n";

            string titleText2 = "Disclaimer";
            // Paragraphs are separated by "\n\n", so each rule appears as its own block of text.
            // The entry count stated here is help text only; nothing in this class checks it.
            string constraintText = "In the event that a source zone's MPL List is smaller than the target radio's MPL List, the tool will merge the source MPL List into the target MPL List.\n\nThe MPL Window will appear when pressing the Clone Button if there are at least two different MPL Lists in the source zones that have been draggedand dropped into the target list. The user will be able to select which zone's MPL List will be cloned to the radio. If the source zones dragged and dropped intothe target list all have the same MPL List, then the window will not be displayed and the clone process will proceed as normal.\n\nThe TELVIRIX Zone Cloning Tool supports the cloning of the MPL Clone Configuration list to a target radio containing an MPL Configuration List of up to 59 entries.\n\nIn the event that the Source Zones list displays multiple zones with the same name, the tool displays an icon on each source zone that shows the file path when hovered.\n\nThe automap functionality works best when the target radio's zones all have unique zone names. If a target radio contains multiple zones with the same name,the tool will only automap to the first instance of the zone.";

            OnButtonClicked(sender);

            // Each of the four strings goes through string.Format on its own, and the same brace
            // rule covers all of them.
            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);

            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            expTextBlock.Text = formattedExpText;
            // The "Disclaimer" heading and its detail go to the disclaimer blocks, which sit apart
            // from the constraint blocks that this topic leaves empty.
            disclaimerText.Text = formattedText2;
            disclaimerDetails.Text = formattedConstraintText;
        }
        #endregion

        #region Channel Level Expander 
        /// <summary>
        /// The Rx Voice Signal Type topic fills the title, explanation, constraint heading and
        /// constraint detail. Both disclaimer blocks stay empty.
        /// </summary>
        private void OnRxVoiceTypeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx Voice Signal Type";
            string expText = "This field selects the signaling mode used when receiving (Rx) voice for the current Conventional Personality.\r\n";

            string titleText2 = "Constraints";
            // The list is built from literals joined with +, one visual line per piece. Entries
            // are indented with leading spaces and end in "\r\n", because a plain text block has
            // no list formatting.
            string constraintText = "The tool shall allow three values for Rx Voice / Signal Type namely:\r\n" +
            "      Analog\r\n" +
            "      Mixed Mode\r\n" +
            "      Digital                          \r\n\r\n" +
            "Rx Voice / Signal Type shall be non-actionable and grayed out if all of the following conditions are met:                \r\n" +
            "      Rx Voice Signal Type is set to Analog.\r\n" +
            "      The channel's Conventional Personality has both digital and analog capabilities.\r\n" +
            "      The source radio that the zone is read from has Model Option 12.5KHz FCC Mandate.\r\n" +
            "      Rx / TA Frequency (MHz) or Tx Frequency (MHz) are in the range of 12.5kHz only frequency splits.\r\n" +
            "      Digital Modulator is set to Wide.\r\n\r\n" +
            "Rx Voice / Signal Type shall be non-actionable and grayed out if all of the following conditions are met:\r\n" +
            "     Rx Voice / Signal Type is Analog.\r\n" +
            "     The channel's Conventional Personality has both digital and analog capabilities.\r\n" +
            "     Tx Frequency (MHz) is in the range of 900 MHz Tx frequency splits, or Rx / TA Frequency (MHz) is in the range of 900 MHz. \r\n" +
            "     Rx frequency splits.\r\n" +
            "     Digital Modulator is set to Wide.\r\n";


            // This call follows the same order as in the other handlers: the text is cleared
            // first, and the highlight is updated before any text is set.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            // Each block is written exactly once, so the order of these four assignments has no
            // effect on what is shown.
            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx Voice Signal Type topic fills the same four blocks as the Rx Voice topic.
        /// </summary>
        private void OnTxVoiceTypeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx Voice Signal Type";
            string expText = "This field selects the voice - transmit(Tx) signaling mode that applies when the Rx Voice/ Signal Type field for the current Conventional Personality is set to Mixed Mode.\r\n";
            string titleText2 = "Constraints";
            // The text gives three cases keyed on the Rx type: Analog and Digital each lock the Tx
            // type to match, and Mixed Mode allows a choice of two values.
            string constraintText = "When Rx Voice Signal Type is set to Analog, Tx Voice / Signal Type shall also be set to Analog and shall be non-actionable and grayed out. \r\n\r\n" +
            "When Rx Voice Signal Type is set to Digital, Tx Voice / Signal Type shall also be set to Digital and shall be non-actionable and grayed out.\r\n\r\n" +
            "When Rx Voice Signal Type is set to Mixed Mode, the tool shall allow two values for Tx type namely:\r\n" +
            "       Analog\r\n" +
            "       Digital                         ";

            // Updates the button highlight before the text is set, as every topic handler does.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            // The constraint heading and body are set together, so the heading never appears
            // without its detail.
            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Rx/TA Frequency topic sets all six blocks; Tx Frequency is the only other topic that
        /// does. It has a title, an explanation, a constraints section and a disclaimer section.
        /// </summary>
        private void OnRxFrequencyButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA Frequency";
            string expText = "This field selects the designated frequency used for receiving the carrier signal of a radio communication, and optionally for transmitting the carrier signal while Direct/Talkaround is activated on the channel. \r\n";

            string titleText2 = "Constraints";
            // The band table is built line by line. Lines holding only spaces and "\r\n" act as
            // blank separators between the radio groups.
            string constraintText = "Valid Rx frequency split and channel step size for VHF Radios are:\r\n" +
            "Lowest Frequency = 136.000000 MHz; Highest Frequency = 174.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 2.5 kHz and 6.25 kHz       \r\n\r\n" +
            "Valid Rx frequency split and channel step sizes for UHF Radios are:\r\n" +
            "Lowest Frequency = 380.000000 MHz ; Highest Frequency = 520.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 5.0 kHz and 6.25 kHz \r\n      \r\n" +
            "Valid Rx frequency split and channel step sizes for UHF Radios with UHF2 disabled are:\r\n" +
            "Lowest Frequency = 380.000000 MHz ; Highest Frequency = 470.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 5.0 kHz and 6.25 kHz \r\n" +
            " \r\n" +
            "Valid Rx frequency split and channel step size for UHF Radios with Extended UHF R1 Capable and UHF2 disabled are:\r\n" +
            "Lowest Frequency = 380.000000 MHz ; Highest Frequency = 472.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 5.0 kHz and 6.25 kHz  \r\n\r\n" +
            "Valid Rx frequency splits and channel step sizes for 7/800 radios are:\r\n" +
            "Lowest Frequency = 764.006250 MHz ; Highest Frequency = 869.987500 MHz\r\n" +
            "Valid Channel Step Sizes = 6.25 kHz (700MHz), 12.5 kHz (800Mhz) \r\n" +
            "RX Bands (7/800):      \r\n" +
            "764.006250 to 775.993750 MHz\r\n" +
            "799.006250 to 805.993750 MHz\r\n" +
            "851.000000 to 869.987500 MHz\r\n\r\n" +
            "Valid Rx frequency splits and channel step sizes for 7/800 radios with <Extended 700 Range> enabled are:\r\n" +
            "Lowest Frequency = 762.006250 MHz ; Highest Frequency = 869.987500 MHz\r\n" +
            "Valid Channel Step Sizes = 6.25 kHz (700MHz), 12.5 kHz (800Mhz) \r\n" +
            "                       \r\n" +
            "RX Bands (7/800 radios with <Extended 700 Range>): \r\n" +
            "762.006250 to 775.993750 MHz\r\n" +
            "799.006250 to 805.993750 MHz\r\n" +
            "851.000000 to 869.987500 MHz\r\n\r\n" +
            "Valid 12.5 kHz only frequency (FCC Narrow Banding) splits are:\r\n" +
            "150.800000 to 162.012500 MHz\r\n" +
            "173.200000 to 173.400000 MHz\r\n" +
            "421.000000 to 470.000000 MHz\r\n";

            string titleText3 = "Disclaimer";
            // "\r\n\n" puts two line breaks between the two sentences, which leaves one blank line
            // between them.
            string disclaimerDetail = "When editing these fields please note the supported bands and frequencies that the radio can handle.\r\n\n"
            + "Frequencies in the range of 12.5 kHz only frequency splits or 900 MHz frequency splits are not allowed if the 2.5 kHz / 12.5 kHz channel spacing option is non-actionable and grayed out.";

            // The sender must be a Button, because OnButtonClicked casts it and sets its
            // Background.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);
            // formattedText3 and formattedText4 carry the disclaimer heading and detail; both are
            // passed through unchanged because they contain no braces.
            string formattedText3 = string.Format(titleText3);
            string formattedText4 = string.Format(disclaimerDetail);


            // All six blocks are filled below, so nothing from ClearTextBlocks is left empty for
            // this topic.
            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
            disclaimerText.Text = formattedText3;
            disclaimerDetails.Text = formattedText4;

        }

        /// <summary>
        /// The Tx Frequency topic mirrors Rx/TA Frequency but uses its own band table. For example,
        /// its 7/800 list adds the row "806.000000 to 824.987500 MHz", which the Rx table does not
        /// have.
        /// </summary>
        private void OnTxFrequencyButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx Frequency";
            string expText = "This field selects the designated frequency used for transmitting the carrier signal of a radio communication.  \r\n";

            string titleText2 = "Constraints";
            // Both frequency tables are kept as separate literals, so a change to a band limit has
            // to be made in each handler that should show it.
            string constraintText = "Valid Tx frequency split and channel step size for VHF Radios are:\r\n" +
            "Lowest Frequency = 136.000000 MHz; Highest Frequency = 174.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 2.5 kHz and 6.25 kHz       \r\n\r\n" +
            "Valid Tx frequency split and channel step sizes for UHF Radios are:\r\n" +
            "Lowest Frequency = 380.000000 MHz ; Highest Frequency = 520.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 5.0 kHz and 6.25 kHz \r\n      \r\n" +
            "Valid Tx frequency split and channel step sizes for UHF Radios with UHF2 disabled are:\r\n" +
            "Lowest Frequency = 380.000000 MHz ; Highest Frequency = 470.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 5.0 kHz and 6.25 kHz \r\n" +
            " \r\n" +
            "Valid Tx frequency split and channel step size for UHF Radios with Extended UHF R1 Capable and UHF2 disabled are:\r\n" +
            "Lowest Frequency = 380.000000 MHz ; Highest Frequency = 472.000000 MHz\r\n" +
            "Valid Channel Step Sizes = 5.0 kHz and 6.25 kHz  \r\n\r\n" +
            "Valid Tx frequency splits and channel step sizes for 7/800 radios are:\r\n" +
            "Lowest Frequency = 764.006250 MHz ; Highest Frequency = 869.987500 MHz\r\n" +
            "Valid Channel Step Sizes = 6.25 kHz (700MHz), 12.5 kHz (800Mhz) \r\n" +
            "Tx Bands (7/800):      \r\n" +
            "764.006250 to 775.993750 MHz\r\n" +
            "794.006250 to 805.993750 MHz\r\n" +
            "806.000000 to 824.987500 MHz\r\n" +
            "851.000000 to 869.987500 MHz\r\n\r\n" +
            "Valid Tx frequency splits and channel step sizes for 7/800 radios with <Extended 700 Range> enabled are:\r\n" +
            "Lowest Frequency = 762.006250 MHz ; Highest Frequency = 869.987500 MHz\r\n" +
            "Valid Channel Step Sizes = 6.25 kHz (700MHz), 12.5 kHz (800Mhz) \r\n" +
            "                       \r\n" +
            "Tx Bands (7/800 radios with <Extended 700 Range>): \r\n" +
            "762.006250 to 775.993750 MHz\r\n" +
            "792.006250 to 805.993750 MHz\r\n" +
            "806.000000 to 824.987500 MHz\r\n" +
            "851.000000 to 869.987500 MHz\r\n\r\n" +
            "Valid 12.5 kHz only frequency (FCC Narrow Banding) splits are:\r\n" +
            "150.800000 to 162.012500 MHz\r\n" +
            "173.200000 to 173.400000 MHz\r\n" +
            "421.000000 to 470.000000 MHz\r\n";

            string titleText3 = "Disclaimer";
            // This disclaimer text is identical to the one in the Rx/TA Frequency handler.
            string disclaimerDetail = "When editing these fields please note the supported bands and frequencies that the radio can handle.\r\n\n"
            + "Frequencies in the range of 12.5 kHz only frequency splits or 900 MHz frequency splits are not allowed if the 2.5 kHz / 12.5 kHz channel spacing option is non-actionable and grayed out.";

            // Highlights the Tx Frequency button and removes the highlight from the button chosen
            // before it.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            string formattedText3 = string.Format(titleText3);
            string formattedText4 = string.Format(disclaimerDetail);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;

            // Disclaimer specific fields
            disclaimerText.Text = formattedText3;
            // Here the disclaimer is set before the constraint detail. Because each block is
            // written only once, this order shows the same result as the order used in the Rx
            // handler.
            disclaimerDetails.Text = formattedText4;

            // The constraint detail is assigned last; it still replaces the empty text left by
            // ClearTextBlocks.
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx Deviation topic fills the title, explanation, constraint heading and constraint
        /// detail, and leaves the disclaimer empty.
        /// </summary>
        private void OnTxDeviationClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx Deviation";
            string expText = "This field selects the transmit (Tx) deviation for the Frequency Options profile of the channel's Conventional Personality. \r\n";

            string titleText2 = "Constraints";
            // The three allowed values are listed first, then the conditions that narrow them. The
            // conditions refer to the Rx/TA and Tx frequency ranges, which are shown under the
            // frequency topics.
            string constraintText = "The tool shall allow three values for Tx Dev namely:                                \r\n" +
            "      4.0kHz\r\n" +
            "      5.0kHz\r\n" +
            "      2.5kHz\r\n\r\n" +
            "When Model Option 12.5KHz FCC Mandate is true and Rx / TA Frequency (MHz) or Tx Frequency (MHz) is in the range of 12.5 kHz only frequency splits, 2.5kHz shall be the only valid option.\r\n\r\n" +
            "When Rx / TA Frequency (MHz) or Tx Frequency (MHz) is in the range of 900MHz  frequency splits, 2.5kHz shall be the only valid option.\r\n\r\n" +
            "The tool shall NOT allow 2.5kHz / 12.5kHz to be selected when all of the following conditions are met:\r\n" +
            "Rx Voice / Signal Type is set to Digital or Mixed Mode\r\n" +
            "Digital Modulator is set to Wide  ";

            // The sender passed on here becomes the highlighted button that the next topic will
            // clear.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Channel Bandwidth topic fills the same four blocks as Tx Deviation, and its rules
        /// follow the same pattern with 12.5kHz in place of 2.5kHz.
        /// </summary>
        private void OnChannelBandwidthButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Channel Bandwidth";
            // Unlike most explanations, this string has no trailing line break, so no empty line
            // follows it.
            string expText = "This field selects the transmit (Tx) deviation and corresponding channel spacing for the current Frequency Options profile (record/row) of the current Conventional Personality.";

            string titleText2 = "Constraints";
            // The lists are indented with six spaces so that they line up under their lead-in
            // sentence in the text block.
            string constraintText = "The tool allows three values for Bandwidth namely:                                \r\n" +
            "      20.0kHz\r\n" +
            "      25.0kHz\r\n" +
            "      12.5kHz\r\n\r\n" +
            "When Model Option 12.5KHz FCC Mandate is true and Rx / TA Frequency (MHz) or Tx Frequency (MHz) is in the range of 12.5 kHz only frequency splits, 12.5kHz shall be the only valid option.\r\n\r\n" +
            "When Rx / TA Frequency (MHz) or Tx Frequency (MHz) is in the range of 900MHz  frequency splits, 12.5kHz shall be the only valid option.\r\n" +
            "The tool shall NOT allow 12.5kHz to be set when all of the following conditions are met:\r\n" +
            "      Rx Voice / Signal Type is set to Digital or Mixed Mode\r\n" +
            "      Digital Modulator is set to Wide                      ";

            // Moves the highlight to the Channel Bandwidth button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The MPL Enabled topic fills the four constraint-related blocks. Its four values
        /// (Disabled, Rx, Tx, All) are the ones the PL, DPL and squelch topics below refer to.
        /// </summary>
        private void OnMPLEnabledClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "MPL Enabled";
            string expText = "This field causes the radio to ignore the Private Line (PL) settings of the current Conventional channel. \r\n";

            string titleText2 = "Constraints";
            // The last line states the one case in which this field is locked: a Digital Rx Voice
            // / Signal Type.
            string constraintText = "The tool shall allow four values for MPL Enabled namely: \r\n" +
            "      Disabled\r\n" +
            "      Rx\r\n" +
            "      Tx\r\n" +
            "      All\r\n\r\n" +
            "If Rx Voice/Signal Type is set to Digital, then MPL Enabled shall be non-actionable and grayed out.";


            // Updates the highlight before the text, as in every other topic.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Rx NAC topic shows a title, an explanation and the NAC range constraints.
        /// </summary>
        private void OnRxNACButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA NAC (Network Access Code)";
            string expText = "This field selects (in decimal or hex format) a Receive (Rx) Network Access Code (NAC) ID to be used while operating in ASTRO System (digital) mode. \r\n";

            string titleText2 = "Constraints";
            // The two ranges describe the same span: hex 000 to FFF is 0 to 4095 in decimal,
            // because FFF = 15·256 + 15·16 + 15 = 4095.
            string constraintText = "When Rx Voice / Signal Type is set to Analog, Rx NAC shall be non-actionable and grayed out.\r\n\r\n" +
            "When Rx Voice / Signal Type is set to Mixed Mode or Digital, the user will be allowed to enter a hexadecimal NAC value in the range of 000 to FFF, or a decimal NAC value in the range of 0 to 4095. ";

            // Highlights this button and clears the one that was highlighted before it.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// This handler shows exactly the same title and texts as OnRxNACButtonClicked, so either
        /// button displays the same topic. A wording change has to be made in both.
        /// </summary>
        private void OnRxTaNACButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA NAC (Network Access Code)";
            string expText = "This field selects (in decimal or hex format) a Receive (Rx) Network Access Code (NAC) ID to be used while operating in ASTRO System (digital) mode. \r\n";

            string titleText2 = "Constraints";
            string constraintText = "When Rx Voice / Signal Type is set to Analog, Rx NAC shall be non-actionable and grayed out.\r\n\r\n" +
            "When Rx Voice / Signal Type is set to Mixed Mode or Digital, the user will be allowed to enter a hexadecimal NAC value in the range of 000 to FFF, or a decimal NAC value in the range of 0 to 4095. ";

            // Only the highlight differs from the Rx NAC handler, because sender is this handler's
            // own button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx NAC topic repeats the Rx NAC range and adds one value that is not allowed.
        /// </summary>
        private void OnTxNACButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx NAC (Network Access Code)";
            string expText = "This field selects (in decimal or hex format) a transmit (Tx) Network Access Code (NAC) ID number to be used while operating in ASTRO System (digital) mode. \r\n";

            string titleText2 = "Constraints";
            // The two excluded forms name the same value: hex F7E = 15·256 + 7·16 + 14 = 3840 +
            // 112 + 14 = 3966 in decimal.
            string constraintText = "When Rx Voice / Signal Type is set to Analog, Tx NAC shall be non-actionable and grayed out.\r\n\r\n" +
            "When Rx Voice / Signal Type is set to Mixed Mode or Digital, the user will be allowed to enter a hexadecimal NAC value in the range of 000 to FFF, or a decimal NAC value in the range of 0 to 4095.\r\n\r\n" +
            "A Tx NAC value of F7E or 3966 shall not be valid.";

            // Sets the highlight on the Tx NAC button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// This handler shows the same title and texts as OnTxNACButtonClicked, including the
        /// excluded F7E/3966 value. Edits have to be made in both.
        /// </summary>
        private void OnTxTaNACButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx NAC (Network Access Code)";
            string expText = "This field selects (in decimal or hex format) a transmit (Tx) Network Access Code (NAC) ID number to be used while operating in ASTRO System (digital) mode. \r\n";

            string titleText2 = "Constraints";
            string constraintText = "When Rx Voice / Signal Type is set to Analog, Tx NAC shall be non-actionable and grayed out.\r\n\r\n" +
            "When Rx Voice / Signal Type is set to Mixed Mode or Digital, the user will be allowed to enter a hexadecimal NAC value in the range of 000 to FFF, or a decimal NAC value in the range of 0 to 4095.\r\n\r\n" +
            "A Tx NAC value of F7E or 3966 shall not be valid.";

            // Only the highlight differs from the Tx NAC handler, because sender is this handler's
            // own button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Rx/TA DPL Code topic shows when the code can be edited, depending on the squelch
        /// type and the MPL Enabled value.
        /// </summary>
        private void OnRxTaDPLCodeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA DPL Code";
            string expText = "This field selects the specific code accepted when receiving a Digital Private Line (DPL) communication from another radio.  \r\n";

            string titleText2 = "Constraints";
            // For the Rx side, MPL Enabled set to Disabled or Tx keeps the field editable, and Rx
            // or All locks it. The Tx-side topics below use the opposite pairing.
            string constraintText = "When the Rx/TA Squelch Type of the channel's personality is set to DPL:      \r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Rx DPL Code.                          \r\n" +
            "      If MPL Enabled is set to Tx, the tool shall allow users to edit Rx DPL Code.\r\n" +
            "      If MPL Enabled is set to Rx, Rx DPL Code shall be non-actionable and grayed out.\r\n" +
            "      If MPL Enabled is set to All, Rx DPL Code shall be non-actionable and grayed out.\r\n" +
            "                          \r\n" +
            "If the Rx/TA Squelch Type of the channel's personality is set to CSQ or PL, then Rx DPL Code shall be non-actionable and grayed out.";

            // Moves the highlight to this button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Rx/TA DPL Invert topic uses the same edit rules as Rx/TA DPL Code, applied to the
        /// invert flag.
        /// </summary>
        private void OnRxTaDPLInvertButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA DPL Invert";
            string expText = "This field causes Digital Private Line (DPL) signals to be inverted when they are received by the radio. \r\n";

            string titleText2 = "Constraints";
            // MPL Enabled set to Rx or All locks the field, while Disabled or Tx leaves it
            // editable, just as for the Rx DPL code.
            string constraintText = "When the Rx/TA Squelch Type of the channel's personality is set to DPL:\r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Rx DPL Invert.                          \r\n" +
            "      If MPL Enabled is set to Tx, the tool shall allow users to edit Rx DPL Invert.\r\n" +
            "      If MPL Enabled is set to Rx, Rx DPL Invert shall be non-actionable and grayed out.\r\n" +
            "      If MPL Enabled is set to All, Rx DPL Invert shall be non-actionable and grayed out.\r\n" +
            "                          \r\n" +
            "If the Rx/TA Squelch Type of the channel's personality is set to CSQ or PL, then Rx DPL Invert shall be non-actionable and grayed out.";

            // Highlights the Rx/TA DPL Invert button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx PL Frequency topic applies to the transmit side, so the MPL Enabled rules are
        /// reversed compared with the Rx topics.
        /// </summary>
        private void OnTxTaPLFrequencyButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx PL Frequency";
            string expText = "This field selects a designated frequency used to transmit a Private Line (PL) communication to another radio. \r\n";

            string titleText2 = "Constraints";
            // MPL Enabled set to Tx or All locks the field, and Disabled or Rx leaves it editable.
            // The rules also require the Rx Voice type to be Analog or Mixed Mode.
            string constraintText = "When Rx Voice / Signal Type is either Analog or Mixed Mode, and the Tx Squelch Type of the channel's personality is set to PL:      \r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Tx PL Freq.                         \r\n" +
            "      If MPL Enabled is set to Tx, Tx PL Freq shall be non-actionable and grayed out.    \r\n" +
            "      If MPL Enabled is set to Rx, the tool shall allow users to edit Tx PL Freq.\r\n" +
            "      If MPL Enabled is set to All, Tx PL Freq shall be non-actionable and grayed out.\r\n\r\n" +
            "When the Tx Squelch Type of the channel's personality is set to CSQ or DPL, Tx PL Freq shall be non-actionable and grayed out.";

            // Moves the highlight to the Tx PL Frequency button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx PL Code topic uses the same rules as Tx PL Frequency, applied to the code.
        /// </summary>
        private void OnTxTaPLCodeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx PL Code";
            string expText = "This field selects the specific code used when transmitting a Private Line (PL) communication to another radio. \r\n";

            string titleText2 = "Constraints";
            // MPL Enabled set to Tx or All locks the field, and a CSQ or DPL Tx squelch type locks
            // it too.
            string constraintText = "When Rx Voice / Signal Type is either Analog or Mixed Mode, and the Tx Squelch Type of the channel's personality is set to PL:      \r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Tx PL Code.                         \r\n" +
            "      If MPL Enabled is set to Tx, Tx PL Code shall be non-actionable and grayed out.    \r\n" +
            "      If MPL Enabled is set to Rx, the tool shall allow users to edit Tx PL Code.\r\n" +
            "      If MPL Enabled is set to All, Tx PL Code shall be non-actionable and grayed out.\r\n\r\n" +
            "When the Tx Squelch Type of the channel's personality is set to CSQ or DPL, Tx PL Code shall be non-actionable and grayed out.";

            // Highlights the Tx PL Code button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx DPL Code topic gives the DPL counterpart of the Tx PL rules: MPL Enabled set to
        /// Tx or All locks the field.
        /// </summary>
        private void OnTxTaDPLCodeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx DPL Code";
            string expText = "This field selects the Digital Private Line (DPL) code that transmits once the PTT button is pressed. \r\n";

            string titleText2 = "Constraints";
            // Unlike the PL topics, this text sets no condition on the Rx Voice type; only the Tx
            // squelch type and MPL Enabled decide.
            string constraintText = "When the Tx Squelch Type of the channel's personality is set to DPL:      \r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Tx DPL Code.                          \r\n" +
            "      If MPL Enabled is set to Tx, Tx DPL Code shall be non-actionable and grayed out.\r\n" +
            "      If MPL Enabled is set to Rx, the tool shall allow users to edit Tx DPL Code.\r\n" +
            "      If MPL Enabled is set to All, Tx DPL Code shall be non-actionable and grayed out.\r\n" +
            "                          \r\n" +
            "If the Tx Squelch Type of the channel's personality is set to CSQ or PL, then Tx DPL Code shall be non-actionable and grayed out.";

            // Moves the highlight to the Tx DPL Code button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx DPL Invert topic has the same rules as Tx DPL Code, applied to the invert flag.
        /// </summary>
        private void OnTaTxDPLInvertButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx DPL Invert";
            string expText = "This field causes Digital Private Line (DPL) signals to be inverted before they are transmitted.\r\n";

            string titleText2 = "Constraints";
            // MPL Enabled set to Tx or All locks the field, and a CSQ or PL Tx squelch type also
            // locks it.
            string constraintText = "When the Tx Squelch Type of the channel's personality is set to DPL:\r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Tx DPL Invert.                          \r\n" +
            "      If MPL Enabled is set to Tx, Tx DPL Invert shall be non-actionable and grayed out. \r\n" +
            "      If MPL Enabled is set to Rx, the tool shall allow users to edit Tx DPL Invert.\r\n" +
            "      If MPL Enabled is set to All, Tx DPL Invert shall be non-actionable and grayed out.\r\n" +
            "                          \r\n" +
            "If the Tx Squelch Type of the channel's personality is set to CSQ or PL, then Tx DPL Invert shall be non-actionable and grayed out.";


            // Highlights the Tx DPL Invert button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Zone Name topic has no constraints. It fills the title, the explanation and the
        /// disclaimer pair, so the constraint heading stays blank.
        /// </summary>
        private void OnZoneNameButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Zone Name";
            string expText = "This field allows you to define recognizable names for the current zone.\r\n";

            string titleText2 = "Disclaimer";
            // The 14-character limit is stated here as help text only; this class does not check
            // any length.
            string disclaimerDetail = "The user is able to enter a Zone Name up to fourteen (14) characters, regardless of the radio's programmed max length. When cloning to a radio, if the radio's programmed max length is less than the Zone Name's length, then the radio will truncate the Zone Name to match its programmed max length.";

            // Moves the highlight to the Zone Name button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedDisclaimerText = string.Format(disclaimerDetail);

            title.Text = formattedText1;

            // Disclaimer specific fields
            disclaimerText.Text = formattedText2;
            // The explanation is set after the disclaimer heading; since each block is written
            // once, the order makes no difference.
            expTextBlock.Text = formattedExpText;

            disclaimerDetails.Text = formattedDisclaimerText;
        }

        /// <summary>
        /// The Channel Name topic has the same layout as Zone Name: a title, an explanation and a
        /// disclaimer, with no constraints.
        /// </summary>
        private void OnChannelNameButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Channel Name";
            string expText = "This field allows you to define recognizable names for the channels in a zone.\r\n";

            string titleText2 = "Disclaimer";
            // This disclaimer uses the same 14-character wording as the Zone Name text, with
            // "Channel Name" in place of "Zone Name".
            string disclaimerDetail = "The user is able to enter a Channel Name up to fourteen (14) characters, regardless of the radio's programmed max length. When cloning to a radio, if the radio's programmed max length is less than the Channel Name's length, then the radio will truncate the Channel Name to match its programmed max length.";

            // Highlights the Channel Name button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedDisclaimerText = string.Format(disclaimerDetail);

            title.Text = formattedText1;

            // Disclaimer specific fields
            disclaimerText.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            // The disclaimer detail completes the three blocks this topic adds after the title.
            disclaimerDetails.Text = formattedDisclaimerText;
        }

        /// <summary>
        /// The Top Display Channel Name topic shows a title, an explanation and a three-paragraph
        /// disclaimer, with no constraints.
        /// </summary>
        private void OnTopDisplayButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Top Display Channel Name";
            string expText = "This field allows you to define recognizable top display name for the current channel (record/row).\r\n";

            string titleText2 = "Disclaimer";
            // Paragraphs are joined with "\n\n", giving a blank line between them. The limit
            // stated for this name is eight characters, not the fourteen given for zone and
            // channel names.
            string disclaimerDetail = "The user is able to edit this field regardless of whether or not the radio has a Top Display. When cloning to a radio, if the radio does not contain a Top Display, then these fields will not be cloned to the radio.\n\n"
            + "The user is able to enter a Top Display Channel Name up to eight (8) characters, regardless of the radio's programmed max length. When cloning to a radio, if the radio's programmed max length is less than the Top Display Channel Name's length, then the radio will truncate the Top Display Channel Name to match its programmed max length.\n\n"
            + "The Top Display Channel Name can be left blank when editing a zone with the Edit Functionality.";

            // Moves the highlight to this button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedDisclaimerText = string.Format(disclaimerDetail);

            title.Text = formattedText1;

            // Disclaimer specific fields
            disclaimerText.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            disclaimerDetails.Text = formattedDisclaimerText;
        }

        /// <summary>
        /// The Top Display Zone Name topic has the same layout and wording as Top Display Channel
        /// Name, with "Zone" in place of "Channel".
        /// </summary>
        private void OnTopDisplayZoneButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Top Display Zone Name";
            string expText = "This field allows you to define recognizable top display names for the current zone.\r\n";

            string titleText2 = "Disclaimer";
            // This also states an eight-character limit and says the field may be left blank.
            string disclaimerDetail = "The user is able to edit this field regardless of whether or not the radio has a Top Display. When cloning to a radio, if the radio does not contain a Top Display, then these fields will not be cloned to the radio.\n\n"
            + "The user is able to enter a Top Display Zone Name up to eight (8) characters, regardless of the radio's programmed max length. When cloning to a radio, if the radio's programmed max length is less than the Top Display Zone Name's length, then the radio will truncate the Top Display Zone Name to match its programmed max length.\n\n"
            + "The Top Display Zone Name can be left blank when editing a zone with the Edit Functionality.";

            // Highlights the Top Display Zone Name button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedDisclaimerText = string.Format(disclaimerDetail);

            title.Text = formattedText1;

            // Disclaimer specific fields
            disclaimerText.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            disclaimerDetails.Text = formattedDisclaimerText;
        }

        /// <summary>
        /// The Rx/TA PL Frequency topic gives the Rx-side PL rules: MPL Enabled set to Rx or All
        /// locks the field.
        /// </summary>
        private void OnRxTaPLFreqButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA PL Frequency";
            string expText = "This field selects a designated frequency used when receiving a Private Line (PL) communication from another radio. \r\n";

            string titleText2 = "Constraints";
            // This repeats the Rx pairing used for Rx/TA DPL: Disabled or Tx leaves the field
            // editable. It adds the condition that the Rx Voice type be Analog or Mixed Mode.
            string constraintText = "When Rx Voice / Signal Type is either Analog or Mixed Mode, and the Rx/TA Squelch Type of the channel's personality is set to PL:      \r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Rx PL Freq.                         \r\n" +
            "      If MPL Enabled is set to Tx, the tool shall allow users to edit Rx PL Freq.     \r\n" +
            "      If MPL Enabled is set to Rx, Rx PL Freq shall be non-actionable and grayed out. \r\n" +
            "      If MPL Enabled is set to All, Rx PL Freq shall be non-actionable and grayed out.\r\n\r\n" +
            "When the Rx/TA Squelch Type of the channel's personality is set to CSQ or DPL, Rx PL Freq shall be non-actionable and grayed out.";

            // Moves the highlight to this button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Rx/TA PL Code topic uses the same rules as Rx/TA PL Frequency, applied to the code.
        /// </summary>
        private void OnRxTaPLCodeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA PL Code";
            string expText = "This field selects the specific code accepted when receiving a Private Line (PL) communication from another radio. \r\n";

            string titleText2 = "Constraints";
            string constraintText = "When Rx Voice / Signal Type is either Analog or Mixed Mode, and the Rx/TA Squelch Type of the channel's personality is set to PL:      \r\n" +
            "      If MPL Enabled is set to Disabled, the tool shall allow users to edit Rx PL Code.                         \r\n" +
            "      If MPL Enabled is set to Tx, the tool shall allow users to edit Rx PL Code.     \r\n" +
            "      If MPL Enabled is set to Rx, Rx PL Code shall be non-actionable and grayed out.\r\n" +
            "      If MPL Enabled is set to All, Rx PL Code shall be non-actionable and grayed out.\r\n\r\n" +
            "When the Rx/TA Squelch Type of the channel's personality is set to CSQ or DPL, Rx PL Code shall be non-actionable and grayed out.";

            // Highlights the Rx/TA PL Code button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;

        }

        /// <summary>
        /// The Direct/Talkaround topic explains how Direct Frequency Enable changes which
        /// parameters are used, and when the checkbox is locked.
        /// </summary>
        private void OnDirectTalkaroundButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Direct/Talkaround";
            string expText = "This field enables Direct/Talkaround functionality for the current Frequency Options profile. \r\n";

            string titleText2 = "Constraints";
            // The last rule locks the checkbox when the Rx/TA and Tx frequencies are equal.
            string constraintText = "When you initiate Direct/Talkaround mode, if Direct Frequency Enable is enabled on your radio, then the radio will transmit and receive on the Direct Frequency using the Direct Frequency parameters.\r\n\r\n" +
            "When Direct / Talkaround is Enabled for this Frequency Options profile and the Direct Frequency Enable field is Disabled on your radio, the settings for the Rx parameter fields are used whenever you initiate Direct/Talkaround mode.\r\n\r\n"
            + "When the Rx/TA Frequency and the Tx Frequency of the channel's personality are set to the same value, the Direct/Talkaround checkbox shall be non-actionable and grayed out.";

            // Moves the highlight to the Direct/Talkaround button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;

        }

        /// <summary>
        /// The Rx/TA Squelch Type topic lists when the field applies; it is paired with the Tx
        /// Squelch Type topic below.
        /// </summary>
        private void OnRxSquelchTypeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Rx/TA Squelch Type";
            string expText = "This field selects the type of Private Line (PL) or carrier squelch needed to receive a call while operating on the current MPL (Multiple Private Line) List - (record/row). \r\n";

            string titleText2 = "Constraints";
            // Applies when MPL Enabled is Disabled or Tx, the same pairing the Rx PL and DPL
            // topics use.
            string constraintText = "Rx Squelch Type will be applicable when the following conditions are met:\r\n" +
            "    Rx Voice Signal Type is Analog/Mixed Mode.\r\n" +
            "    MPL Enabled is Disabled or Tx.";

            // Highlights the Rx/TA Squelch Type button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }

        /// <summary>
        /// The Tx Squelch Type topic is the transmit counterpart of Rx/TA Squelch Type.
        /// </summary>
        private void OnTxSquelchTypeButtonClicked(object sender, RoutedEventArgs e)
        {
            ClearTextBlocks();

            string titleText = "Tx Squelch Type";
            string expText = "This field selects the type of Private Line (PL) or Carrier Squelch that the radio transmits while operating on the current Multiple Private Line (MPL) List - (record/row). \r\n";

            string titleText2 = "Constraints";
            // Applies when MPL Enabled is Disabled or Rx, the mirror of the Rx squelch rule.
            string constraintText = "Tx Squelch Type will be applicable when the following conditions are met:\r\n" +
            "    Rx Voice Signal Type is Analog/Mixed Mode.\r\n" +
            "    MPL Enabled is Disabled or Rx.";

            // Moves the highlight to the Tx Squelch Type button.
            OnButtonClicked(sender);

            string formattedText1 = string.Format(titleText);
            string formattedExpText = string.Format(expText);
            string formattedText2 = string.Format(titleText2);
            string formattedConstraintText = string.Format(constraintText);

            title.Text = formattedText1;
            constraintTitle.Text = formattedText2;
            expTextBlock.Text = formattedExpText;
            constraintTextBlock.Text = formattedConstraintText;
        }
        #endregion

        /// <summary>
        /// Keeps one button highlighted at a time. It returns the previous button to light gray,
        /// paints the sender light blue and remembers the sender as the new previous button.
        /// </summary>
        private void OnButtonClicked(object sender)
        {
            // The as cast gives null when sender is not a Button, and the Background assignment
            // below would then throw a NullReferenceException, so this must only be called with a
            // button sender.
            Button button = sender as Button;
            // The check is needed because on the first call (from the simulated Read Zone click at
            // load) there is no previous button yet.
            if (expButton != null)
            {
                // The previous button gets the fixed LightGray brush, not whatever background it
                // had before. After its first deselection, every button shows light gray.
                expButton.Background = Brushes.LightGray;
            }

            // When the same button is pressed twice, it is first reset to gray above and then set
            // back to blue here, so it stays highlighted.
            button.Background = Brushes.LightBlue;

            // Saving the button here is what lets the next call find and reset it.
            expButton = button;
        }

        /// <summary>
        /// Handles the tunneling wheel event so that the window's own behavior runs before the
        /// scroll viewer's default scrolling.
        /// </summary>
        private void OnScrollViewerPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The handler must be attached to a ScrollViewer; otherwise the as cast yields null
            // and the LineUp or LineDown call throws.
            ScrollViewer scrollViewer = sender as ScrollViewer;
            // A positive Delta means the wheel turned away from the user. Only the sign matters: a
            // Delta of 120 and one of 240 both move exactly one line.
            if (e.Delta > 0)
            {
                // LineUp scrolls by one line, a smaller step than the viewer's default wheel
                // scrolling.
                scrollViewer.LineUp();
            }
            else
            {
                // A Delta of zero also reaches this branch and scrolls down one line.
                scrollViewer.LineDown();
            }
            // Marking the event handled stops the default wheel scrolling, which would otherwise
            // add to the one-line move. Because the preview and bubbling wheel events share these
            // arguments, elements inside the viewer also see the event as handled.
            e.Handled = true;
        }
        #endregion
    }
}
