/*
 * Lets the user choose the bank 3 exit current of the device held by the decoder from a list of
 * three current labels. The constructor picks the label set from the device ID and the stored bank
 * 3 max charge current. It then marks the row whose index equals the stored exit current and
 * scrolls that row to the center. Tapping a different row moves the mark, writes that row's index
 * back to the shared device object and sets the setup-changed flag.
 */
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dashboard_Mobile.Soltatec2
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class Soltatec2Bank3ExitCurrentScreen : ContentPage
  {
    /// <summary>
    /// Kept from the constructor so the tap handler writes to the same device object the caller
    /// passed in, and the caller sees the new setting through it.
    /// </summary>
    private QuickLinkEncoderDecoder HomeScreenDecoder;
    /// <summary>
    /// Rows bound to the list view; a row's isVisible flag marks it as the current selection.
    /// </summary>
    public ListOfValueAndVisible dataRange = new ListOfValueAndVisible();
    
    public Soltatec2Bank3ExitCurrentScreen(QuickLinkEncoderDecoder UsedDecoder)
    {
      InitializeComponent();
      NavigationPage.SetHasNavigationBar(this, false);
      
      HomeScreenDecoder = UsedDecoder;
      // Row to scroll to. It stays 0 when the stored exit current is not 0, 1 or 2, so the first
      // row is centered even though no row is marked.
      short SelectedSetup = 0;
      // Stays empty when the device ID or the max charge current matches no case below, and the
      // loop then builds no rows.
      string[] TempStringArray = new string[0];
      bool Visible;

      // The stored exit current is an index into the chosen triple, not an amperage: for 0x0220
      // with max charge current 3 and exit current 1, the rows are "3A", "6A" and "12A", and "6A"
      // is marked.
      switch (UsedDecoder.UsedDevice.SOLRODOR_DeviceID)
      {
        case 0x0218: //Omni20TS
          switch (UsedDecoder.UsedDevice.DataDump_Bank3MaxChargeCurrent)
          {
            case 0:
              TempStringArray = new string[3] { "0.3A", "0.5A", "1A" };
              break;
            case 1:
              TempStringArray = new string[3] { "0.5A", "1A", "2A" };
              break;
            case 2:
              TempStringArray = new string[3] { "1A", "2A", "4A" };
              break;
            case 3:
              TempStringArray = new string[3] { "2A", "4A", "8A" };
              break;
          }
          break;
        case 0x0220://Omni20
          switch (UsedDecoder.UsedDevice.DataDump_Bank3MaxChargeCurrent)
          {
            case 0:
              TempStringArray = new string[3] { "0.3A", "0.5A", "1A" };
              break;
            case 1:
              TempStringArray = new string[3] { "1A", "2A", "4A" };
              break;
            case 2:
              TempStringArray = new string[3] { "2A", "4A", "8A" };
              break;
            case 3:
              TempStringArray = new string[3] { "3A", "6A", "12A" };
              break;
          }
          break;
        case 0x0219: //Omni20f
          switch (UsedDecoder.UsedDevice.DataDump_Bank3MaxChargeCurrent)
          {
            case 0:
              TempStringArray = new string[3] { "0.3A", "0.5A", "1A" };
              break;
            case 1:
              TempStringArray = new string[3] { "0.5A", "1A", "2A" };
              break;
            case 2:
              TempStringArray = new string[3] { "0.75A", "1.5A", "3A" };
              break;
            case 3:
              TempStringArray = new string[3] { "1A", "2A", "4A" };
              break;
          }
          break;
        case 0x0221: //Omni20fx
          switch (UsedDecoder.UsedDevice.DataDump_Bank3MaxChargeCurrent)
          {
            case 0:
              TempStringArray = new string[3] { "0.3A", "0.5A", "1A" };
              break;
            case 1:
              TempStringArray = new string[3] { "0.5A", "1A", "2A" };
              break;
            case 2:
              TempStringArray = new string[3] { "1A", "2A", "4A" };
              break;
            case 3:
              TempStringArray = new string[3] { "1.5A", "3A", "6A" };
              break;
          }
          break;
      }
      // The row index becomes each row's FunctionValue, so the order of the labels in a triple
      // defines the value stored on the device.
      for (short IterateInput = 0; IterateInput < TempStringArray.Length; IterateInput++)
      {
        if (UsedDecoder.UsedDevice.DataDump_Bank3ExitCurrent == IterateInput)
        {
          Visible = true;
          SelectedSetup = IterateInput;
        }
        else
        {
          Visible = false;
        }
        dataRange.Items.Add(new ValueAndVisible(TempStringArray[IterateInput], Visible, (ushort)IterateInput));
      }
      //Sets the listview source to the Setup Menu.
      this.listView.ItemsSource = dataRange.Items;
      // ElementAt would throw on an empty list, which happens for an unmatched device ID or max
      // charge current.
      if (dataRange.Items.Any())
        listView.ScrollTo(dataRange.Items.ElementAt(SelectedSetup), ScrollToPosition.Center, false);
    }

    private void ReturnToPage(object sender, EventArgs e)
    {
      Navigation.PopAsync();
    }

    #region list selector
    private void listView_ItemTapped(object sender, ItemTappedEventArgs e)
    {
      ValueAndVisible listItemTapped = e.Item as ValueAndVisible;
      // Tapping the row that is already selected changes nothing, so SetupChanged is raised only
      // on a real change.
      if (HomeScreenDecoder.UsedDevice.DataDump_Bank3ExitCurrent != listItemTapped.FunctionValue)
      {
        foreach (ValueAndVisible ListItem in dataRange.Items)
        {
          // Rows are matched by label text, and the labels within a triple are distinct, so
          // exactly one row ends up marked.
          if (listItemTapped.StringValue == ListItem.StringValue)
          {
            ListItem.isVisible = true;
          }
          else
          {
            ListItem.isVisible = false;
          }
        }
        //should set a integer value to the selected field and strng value
        HomeScreenDecoder.UsedDevice.DataDump_Bank3ExitCurrent = (ushort)listItemTapped.FunctionValue;
        // Marks the device setup as modified. This page only ever sets the flag to 1 and never
        // clears it.
        HomeScreenDecoder.UsedDevice.SetupChanged = 1;
      }
    }
    #endregion
  }
}
