/*
 * Hosts six search forms (person, business, neighbor, reverse address, reverse phone and yellow
 * pages) as RenderedControl panels that all fill the same area, and shows only the one selected by
 * Type. SetViewType hides every panel, records the new type, builds that panel's fields on first
 * use in CreateControls, then shows and focuses it and sets the main window title. InitializeProxy
 * copies the visible panel's trimmed field values into a Four11ProxyServer and checks the required
 * inputs, returning false after a message box when one is missing. AppendNearHistory stores city,
 * state and ZIP in the shared AnythingCache keyed by the near-address text, and
 * OnRenderedListItemSelected reads them back when that address is picked from its history list.
 * The ISupportTabbing members forward navigation and keys to whichever panel Type selects.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using FENBENIXShared;
using FENBENIXShared.Controls;
using FENBENIXShared.Controls.DataEntry;
using FENBENIXShared.Interfaces;
using FENBENIXShared.Miscellaneous;
using FENBENIXShared.Data;

using Answers.Data;
using Answers.Forms;
using Answers.Server;

namespace Answers.Controls
{
	public class DirectoriesControl : System.Windows.Forms.UserControl, ISupportTabbing
	{
		/// <summary>
		/// Designer component container; Dispose releases it only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// The six panels are docked Fill at the same location, so visibility alone decides which
		/// one the user sees and interacts with.
		/// </summary>
		private FENBENIXShared.Controls.DataEntry.RenderedControl rcFindPerson;
		private FENBENIXShared.Controls.DataEntry.RenderedControl rcFindBusiness;
		private FENBENIXShared.Controls.DataEntry.RenderedControl rcFindNeighbor;
		private FENBENIXShared.Controls.DataEntry.RenderedControl rcReverseAddress;
		private FENBENIXShared.Controls.DataEntry.RenderedControl rcReversePhone;
		/// <summary>
		/// Created hidden, and SetViewType hides it again on every switch; the visible title is set
		/// through MainForm.Instance.SetTitle instead.
		/// </summary>
		private FENBENIXShared.Controls.TitleBar titleBar1;
		private FENBENIXShared.Controls.DataEntry.RenderedControl rcYellowPages;

		/// <summary>
		/// Selects the active panel for every switch in this class. Change it through SetViewType
		/// so that CreateControls has built the fields for the new view before InitializeProxy,
		/// ClearView, ClearHistory or SetCityText dereference them.
		/// </summary>
		public ViewType Type = ViewType.Person;
		/// <summary>
		/// All rf* field references stay null until CreateControls builds their view, and the first
		/// one of each view also serves as that view's already-built marker.
		/// </summary>
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfYellowPagesFind;
		private FENBENIXShared.Controls.DataEntry.RenderedGroupBox rfYellowPagesGroup;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfYellowPagesAddress;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfYellowPagesCity;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfYellowPagesState;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfYellowPagesZip;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfFindPersonFirst;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfFindPersonLast;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindPersonFirstType;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindPersonLastType;
		private FENBENIXShared.Controls.DataEntry.RenderedGroupBox rfFindPersonGroup;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfFindPersonAddress;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindPersonCity;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindPersonState;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindPersonZip;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfFindBusinessName;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindBusinessNameType;
		private FENBENIXShared.Controls.DataEntry.RenderedGroupBox rfFindBusinessGroup;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfFindBusinessAddress;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindBusinessCity;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindBusinessState;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindBusinessZip;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfFindNeighborAddress;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindNeighborCity;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindNeighborState;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfFindNeighborZip;
		private FENBENIXShared.Controls.DataEntry.RenderedFieldList rfReverseAddressAddress;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfReverseAddressCity;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfReverseAddressState;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfReverseAddressZip;
		private FENBENIXShared.Controls.DataEntry.RenderedField rfReversePhoneTelephone;

		/// <summary>
		/// Each value picks one panel, one window title in InitializeView and one
		/// Four11ProxyServer.Four11Type in InitializeProxy.
		/// </summary>
		public enum ViewType 
		{ 
			Person, 
			Business,
			Neighbor,
			ReverseAddress,
			ReversePhone,
			YellowPages
		}

		/// <summary>
		/// Both events of all six panels go to the same two handlers, which tell the sources apart
		/// by item name rather than by sender.
		/// </summary>
		public DirectoriesControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// register event handlers
			rcFindPerson.CustomFormActivateItem +=new CustomFormActivateItem(CustomFormActivateItem);
			rcFindBusiness.CustomFormActivateItem +=new CustomFormActivateItem(CustomFormActivateItem);
			rcFindNeighbor.CustomFormActivateItem +=new CustomFormActivateItem(CustomFormActivateItem);
			rcReverseAddress.CustomFormActivateItem +=new CustomFormActivateItem(CustomFormActivateItem);
			rcYellowPages.CustomFormActivateItem +=new CustomFormActivateItem(CustomFormActivateItem);
			rcReversePhone.CustomFormActivateItem +=new CustomFormActivateItem(CustomFormActivateItem);
			rcFindPerson.CustomFormChangeFocus +=new CustomFormChangeFocus(CustomFormChangeFocus);
			rcFindBusiness.CustomFormChangeFocus +=new CustomFormChangeFocus(CustomFormChangeFocus);
			rcFindNeighbor.CustomFormChangeFocus +=new CustomFormChangeFocus(CustomFormChangeFocus);
			rcReverseAddress.CustomFormChangeFocus +=new CustomFormChangeFocus(CustomFormChangeFocus);
			rcYellowPages.CustomFormChangeFocus +=new CustomFormChangeFocus(CustomFormChangeFocus);
			rcReversePhone.CustomFormChangeFocus +=new CustomFormChangeFocus(CustomFormChangeFocus);

			// The title bar height is the tall font height plus 2 pixels scaled by
			// Configuration.ScaleY.
			titleBar1.Height = Constants.FontTallHeight + Configuration.ScaleY(2);

			// DoOnce is static, so NearHistoryItem is registered as a data format with the
			// singleton cache once per process however many instances are made; the cache is later
			// read and written under the format name "NearHistoryItem".
			if (!DoOnce)
			{
				AnythingCache.Instance.AddDataFormat(new NearHistoryItem());
				DoOnce = true;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer,
			// before the base class cleans up.
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.rcFindPerson = new FENBENIXShared.Controls.DataEntry.RenderedControl();
			this.rcFindBusiness = new FENBENIXShared.Controls.DataEntry.RenderedControl();
			this.rcFindNeighbor = new FENBENIXShared.Controls.DataEntry.RenderedControl();
			this.rcReverseAddress = new FENBENIXShared.Controls.DataEntry.RenderedControl();
			this.rcReversePhone = new FENBENIXShared.Controls.DataEntry.RenderedControl();
			this.titleBar1 = new FENBENIXShared.Controls.TitleBar();
			this.rcYellowPages = new FENBENIXShared.Controls.DataEntry.RenderedControl();
			this.SuspendLayout();
			// 
			// rcFindPerson
			// 
			this.rcFindPerson.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rcFindPerson.Location = new System.Drawing.Point(0, 23);
			this.rcFindPerson.Name = "rcFindPerson";
			this.rcFindPerson.Size = new System.Drawing.Size(217, 164);
			this.rcFindPerson.TabIndex = 0;
			// 
			// rcFindBusiness
			// 
			this.rcFindBusiness.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rcFindBusiness.Location = new System.Drawing.Point(0, 23);
			this.rcFindBusiness.Name = "rcFindBusiness";
			this.rcFindBusiness.Size = new System.Drawing.Size(217, 164);
			this.rcFindBusiness.TabIndex = 1;
			// 
			// rcFindNeighbor
			// 
			this.rcFindNeighbor.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rcFindNeighbor.Location = new System.Drawing.Point(0, 23);
			this.rcFindNeighbor.Name = "rcFindNeighbor";
			this.rcFindNeighbor.Size = new System.Drawing.Size(217, 164);
			this.rcFindNeighbor.TabIndex = 2;
			// 
			// rcReverseAddress
			// 
			this.rcReverseAddress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rcReverseAddress.Location = new System.Drawing.Point(0, 23);
			this.rcReverseAddress.Name = "rcReverseAddress";
			this.rcReverseAddress.Size = new System.Drawing.Size(217, 164);
			this.rcReverseAddress.TabIndex = 3;
			// 
			// rcReversePhone
			// 
			this.rcReversePhone.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rcReversePhone.Location = new System.Drawing.Point(0, 23);
			this.rcReversePhone.Name = "rcReversePhone";
			this.rcReversePhone.Size = new System.Drawing.Size(217, 164);
			this.rcReversePhone.TabIndex = 4;
			// 
			// titleBar1
			// 
			this.titleBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.titleBar1.Location = new System.Drawing.Point(0, 0);
			this.titleBar1.Name = "titleBar1";
			this.titleBar1.Size = new System.Drawing.Size(217, 23);
			this.titleBar1.TabIndex = 5;
			this.titleBar1.Visible = false;
			// 
			// rcYellowPages
			// 
			this.rcYellowPages.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rcYellowPages.Location = new System.Drawing.Point(0, 23);
			this.rcYellowPages.Name = "rcYellowPages";
			this.rcYellowPages.Size = new System.Drawing.Size(217, 164);
			this.rcYellowPages.TabIndex = 6;
			// 
			// DirectoriesControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.rcYellowPages);
			this.Controls.Add(this.rcReversePhone);
			this.Controls.Add(this.rcReverseAddress);
			this.Controls.Add(this.rcFindNeighbor);
			this.Controls.Add(this.rcFindBusiness);
			this.Controls.Add(this.rcFindPerson);
			this.Controls.Add(this.titleBar1);
			this.Name = "DirectoriesControl";
			this.Size = new System.Drawing.Size(217, 187);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Appends every entry of Utility.States in list order and then selects ndxSel, which
		/// callers take from the field's IntFieldValue; InitializeProxy writes that index through
		/// FindState's out parameter, so the previously matched state is reselected. ndxSel must be
		/// a position within the items just added.
		/// </summary>
		private void PopulateStateCombo(ExpressComboBox cb, int ndxSel)
		{
			if (cb != null)
			{
				foreach (StateIdentifier id in Utility.States)
					cb.Items.Add(id);

				cb.SelectedIndex = ndxSel;
			}
		}
		/// <summary>
		/// Index 0 is BeginsWith and index 1 is Exactly; InitializeProxy treats IntFieldValue == 1
		/// as an exact match, so a stored value of 0 reselects BeginsWith and gives a prefix
		/// search.
		/// </summary>
		private void PopulateSearchTypeCombo(ExpressComboBox cb, int ndxSel)
		{
			if (cb != null)
			{
				cb.Items.Add(Strings.BeginsWith);
				cb.Items.Add(Strings.Exactly);

				cb.SelectedIndex = ndxSel;
			}
		}
		/// <summary>
		/// Passes the newly focused item to the main form so it tracks the active control; a null
		/// item is ignored.
		/// </summary>
		private void CustomFormChangeFocus(object sender, CustomFormChangeFocusArgs e)
		{
			if (e.Item != null)
				MainForm.Instance.SetActiveControl(e.Item);
		}
		/// <summary>
		/// Matches on the item names given in CreateControls, so renaming a combo there (for
		/// example "p_state") without changing the case label here leaves that combo unpopulated.
		/// Items that are not state or match-type combos fall through to the default case.
		/// </summary>
		private void CustomFormActivateItem(object sender, CustomFormEventArgs e)
		{
			switch (e.Item.Name)
			{
				case "y_state":
					PopulateStateCombo(e.EditableControl as ExpressComboBox, rfYellowPagesState.IntFieldValue);
					break;
				case "p_state":
					PopulateStateCombo(e.EditableControl as ExpressComboBox, rfFindPersonState.IntFieldValue);
					break;
				case "b_state":
					PopulateStateCombo(e.EditableControl as ExpressComboBox, rfFindBusinessState.IntFieldValue);
					break;
				case "n_state":
					PopulateStateCombo(e.EditableControl as ExpressComboBox, rfFindNeighborState.IntFieldValue);
					break;
				case "r_state":
					PopulateStateCombo(e.EditableControl as ExpressComboBox, rfReverseAddressState.IntFieldValue);
					break;
				case "b_name_type":
					PopulateSearchTypeCombo(e.EditableControl as ExpressComboBox, rfFindBusinessNameType.IntFieldValue);
					break;
				case "p_first_type":
					PopulateSearchTypeCombo(e.EditableControl as ExpressComboBox, rfFindPersonFirstType.IntFieldValue);
					break;
				case "p_last_type":
					PopulateSearchTypeCombo(e.EditableControl as ExpressComboBox, rfFindPersonLastType.IntFieldValue);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Clears the proxy parameters, then fills them from the panel for the current Type only.
		/// Each branch ends edit mode on its panel before reading StrFieldValue. On a validation
		/// failure it shows a message and returns false, and ps keeps whatever was assigned before
		/// the failing check.
		/// </summary>
		public bool InitializeProxy(Four11ProxyServer ps)
		{
			ps.ResetParameters();

			if (Type == ViewType.Person)
			{
				rcFindPerson.EndEditMode();

				// History is appended before validation, so names are recorded even when the
				// search is rejected below.
				rfFindPersonFirst.AppendHistory(6);
				rfFindPersonLast.AppendHistory(6);

				ps.Type = Four11ProxyServer.Four11Type.Person;
				ps.FirstName = rfFindPersonFirst.StrFieldValue.Trim();
				// Combo index 1 (Exactly) gives an exact match; index 0 (BeginsWith) gives false.
				ps.FirstNameExact = rfFindPersonFirstType.IntFieldValue == 1;
				ps.LastName = rfFindPersonLast.StrFieldValue.Trim();
				ps.LastNameExact = rfFindPersonLastType.IntFieldValue == 1;
				ps.Address = rfFindPersonAddress.StrFieldValue.Trim();
				ps.City = rfFindPersonCity.StrFieldValue.Trim();
				ps.Zip = rfFindPersonZip.StrFieldValue.Trim();
                // FindState matches the combo text and writes the matching index back into
                // IntFieldValue; when no state matches, ps.State is left as ResetParameters set
                // it.
                StateIdentifier stateId = Utility.FindState(rfFindPersonState.StrFieldValue, out rfFindPersonState.IntFieldValue);
				if (stateId != null)
					ps.State = stateId.Abbreviation;

				// Only the last name is required for a person search; first name and the
				// near-address fields may be empty.
				if (ps.LastName.Length == 0)
				{
					MessageBox.Show(Strings.LastNameRequired);
					return false;
				}
			}
			else if (Type == ViewType.Business)
			{
				rcFindBusiness.EndEditMode();
				
				rfFindBusinessName.AppendHistory(6);

				ps.Type = Four11ProxyServer.Four11Type.Business;
				// The business name travels in the proxy's FirstName property, with its match type
				// in FirstNameExact.
				ps.FirstName = rfFindBusinessName.StrFieldValue.Trim();
				ps.FirstNameExact = rfFindBusinessNameType.IntFieldValue == 1;
				ps.Address = rfFindBusinessAddress.StrFieldValue.Trim();
				ps.City = rfFindBusinessCity.StrFieldValue.Trim();
				ps.Zip = rfFindBusinessZip.StrFieldValue.Trim();
                StateIdentifier stateId = Utility.FindState(rfFindBusinessState.StrFieldValue, out rfFindBusinessState.IntFieldValue);
				if (stateId != null)
					ps.State = stateId.Abbreviation;
				
				if (ps.FirstName.Length == 0)
				{
					MessageBox.Show(Strings.NameRequired);
					return false;
				}
			}
			else if (Type == ViewType.Neighbor)
			{
				rcFindNeighbor.EndEditMode();
				
				ps.Type = Four11ProxyServer.Four11Type.Neighbor;
				ps.Address = rfFindNeighborAddress.StrFieldValue.Trim();
				ps.City = rfFindNeighborCity.StrFieldValue.Trim();
				ps.Zip = rfFindNeighborZip.StrFieldValue.Trim();
                StateIdentifier stateId = Utility.FindState(rfFindNeighborState.StrFieldValue, out rfFindNeighborState.IntFieldValue);
				if (stateId != null)
					ps.State = stateId.Abbreviation;

				// Neighbor searches need both an address and a state, and the state check sees
				// only what FindState matched above, not the raw combo text.
				if (ps.Address.Length == 0)
				{
					MessageBox.Show(Strings.AddressRequired);
					return false;
				}
				if (ps.State.Length == 0)
				{
					MessageBox.Show(Strings.StateRequired);
					return false;
				}
			}
			else if (Type == ViewType.ReverseAddress)
			{
				rcReverseAddress.EndEditMode();

				ps.Type = Four11ProxyServer.Four11Type.ReverseAddress;
				ps.Address = rfReverseAddressAddress.StrFieldValue.Trim();
				ps.City = rfReverseAddressCity.StrFieldValue.Trim();
				ps.Zip = rfReverseAddressZip.StrFieldValue.Trim();
                StateIdentifier stateId = Utility.FindState(rfReverseAddressState.StrFieldValue, out rfReverseAddressState.IntFieldValue);
				if (stateId != null)
					ps.State = stateId.Abbreviation;

				// Reverse-address searches apply the same two checks as neighbor searches: address
				// first, then state.
				if (ps.Address.Length == 0)
				{
					MessageBox.Show(Strings.AddressRequired);
					return false;
				}
				if (ps.State.Length == 0)
				{
					MessageBox.Show(Strings.StateRequired);
					return false;
				}
			}
			else if (Type == ViewType.ReversePhone)
			{
				rcReversePhone.EndEditMode();
				
				ps.Type = Four11ProxyServer.Four11Type.ReversePhone;
				// The number is trimmed and only its length is tested; the empty check comes first
				// so an empty field gets its own message instead of the ten-digit one.
				ps.Phone = rfReversePhoneTelephone.StrFieldValue.Trim();

				if (ps.Phone.Length == 0)
				{
					MessageBox.Show(Strings.PhoneNumberRequired);
					return false;
				}
				// For example "5551234" (7 characters) is rejected with AtLeast10Digits, while
				// "5551234567" passes.
				if (ps.Phone.Length < 10)
				{
					MessageBox.Show(Strings.AtLeast10Digits);
					return false;
				}
			}
			else if (Type == ViewType.YellowPages)
			{
				rcYellowPages.EndEditMode();
				// The find text is added to history before it is checked for emptiness.
				rfYellowPagesFind.AppendHistory(6);

				ps.Type = Four11ProxyServer.Four11Type.YellowPages;
				// The search term goes into FirstName, the same property used for person first
				// names and business names.
				ps.FirstName = rfYellowPagesFind.StrFieldValue.Trim();
				ps.Address = rfYellowPagesAddress.StrFieldValue.Trim();
				ps.City = rfYellowPagesCity.StrFieldValue.Trim();
				ps.Zip = rfYellowPagesZip.StrFieldValue.Trim();
                StateIdentifier stateId = Utility.FindState(rfYellowPagesState.StrFieldValue, out rfYellowPagesState.IntFieldValue);
				if (stateId != null)
					ps.State = stateId.Abbreviation;
	
				if (ps.FirstName.Length == 0)
				{
					MessageBox.Show(Strings.FindRequired);
					return false;
				}
			}

			// True means ps now holds the parameters for the current view and passed its checks.
			return true;
		}
		/// <summary>
		/// Saves all six panels regardless of Type, including panels whose fields have not been
		/// built.
		/// </summary>
		public void SaveControlValues()
		{
			rcFindPerson.SaveControlValues();
			rcFindBusiness.SaveControlValues();
			rcFindNeighbor.SaveControlValues();
			rcReverseAddress.SaveControlValues();
			rcReversePhone.SaveControlValues();
			rcYellowPages.SaveControlValues();
		}
		/// <summary>
		/// For each view with a near-address list, adds the address to its history and caches the
		/// current city, state and ZIP under that address text, updating an existing
		/// NearHistoryItem or creating a new one. ReversePhone has no branch. The key is the raw
		/// untrimmed field text, so "Main St" and "Main St " become separate entries.
		/// </summary>
		public void AppendNearHistory()
		{
			if (Type == ViewType.Person)
			{
				rfFindPersonAddress.AppendHistory(6);

				NearHistoryItem item = AnythingCache.Instance.Retrieve(rfFindPersonAddress.StrFieldValue, "NearHistoryItem") as NearHistoryItem;
				if (item == null)
					item = new NearHistoryItem();

				item.City = rfFindPersonCity.StrFieldValue;
				// The state is stored as display text, which FindState can match again when the
				// value is restored into the combo.
				item.State = rfFindPersonState.StrFieldValue;
				item.Zip = rfFindPersonZip.StrFieldValue;

				AnythingCache.Instance.Replace(rfFindPersonAddress.StrFieldValue, item);
			}
			else if (Type == ViewType.Neighbor)
			{
				rfFindNeighborAddress.AppendHistory(6);

				NearHistoryItem item = AnythingCache.Instance.Retrieve(rfFindNeighborAddress.StrFieldValue, "NearHistoryItem") as NearHistoryItem;
				if (item == null)
					item = new NearHistoryItem();

				item.City = rfFindNeighborCity.StrFieldValue;
				item.State = rfFindNeighborState.StrFieldValue;
				item.Zip = rfFindNeighborZip.StrFieldValue;

				AnythingCache.Instance.Replace(rfFindNeighborAddress.StrFieldValue, item);
			}
			else if (Type == ViewType.Business)
			{
				rfFindBusinessAddress.AppendHistory(6);

				NearHistoryItem item = AnythingCache.Instance.Retrieve(rfFindBusinessAddress.StrFieldValue, "NearHistoryItem") as NearHistoryItem;
				if (item == null)
					item = new NearHistoryItem();

				item.City = rfFindBusinessCity.StrFieldValue;
				item.State = rfFindBusinessState.StrFieldValue;
				item.Zip = rfFindBusinessZip.StrFieldValue;

				AnythingCache.Instance.Replace(rfFindBusinessAddress.StrFieldValue, item);
			}
			else if (Type == ViewType.ReverseAddress)
			{
				// The reverse-address entry is cached like the others, but its list has no
				// selection handler, so picking it later does not refill city, state and ZIP.
				rfReverseAddressAddress.AppendHistory(6);

				NearHistoryItem item = AnythingCache.Instance.Retrieve(rfReverseAddressAddress.StrFieldValue, "NearHistoryItem") as NearHistoryItem;
				if (item == null)
					item = new NearHistoryItem();

				item.City = rfReverseAddressCity.StrFieldValue;
				item.State = rfReverseAddressState.StrFieldValue;
				item.Zip = rfReverseAddressZip.StrFieldValue;

				AnythingCache.Instance.Replace(rfReverseAddressAddress.StrFieldValue, item);
			}
			else if (Type == ViewType.YellowPages)
			{
				rfYellowPagesAddress.AppendHistory(6);

				NearHistoryItem item = AnythingCache.Instance.Retrieve(rfYellowPagesAddress.StrFieldValue, "NearHistoryItem") as NearHistoryItem;
				if (item == null)
					item = new NearHistoryItem();

				item.City = rfYellowPagesCity.StrFieldValue;
				item.State = rfYellowPagesState.StrFieldValue;
				item.Zip = rfYellowPagesZip.StrFieldValue;

				AnythingCache.Instance.Replace(rfYellowPagesAddress.StrFieldValue, item);
			}
		}
		/// <summary>
		/// Type must be set before CreateControls and InitializeView, because both branch on it to
		/// choose which panel to build and show.
		/// </summary>
		public void SetViewType(ViewType type)
		{
			// this is important.  clear out the visible flags on these controls
			// so we can turn on the visible flag on the only one we want to see
			// visible AND allow us to interact with.  (you can't make them disappear
			// by setting .visible=false after they're visible)

			rcFindPerson.Visible = false;
			rcFindBusiness.Visible = false;
			rcFindNeighbor.Visible = false;
			rcReverseAddress.Visible = false;
			rcReversePhone.Visible = false;
			rcYellowPages.Visible = false;
			titleBar1.Visible = false;
			
			Type = type;
			CreateControls();
			InitializeView();
		}
		/// <summary>
		/// Picks the title and panel for Type, sets the main window title whenever one was chosen,
		/// then shows and focuses the panel. Every defined ViewType value assigns rc.
		/// </summary>
		protected void InitializeView()
		{
			RenderedControl rc = null;
			string strTitle = string.Empty;

			if (Type == ViewType.Person)
			{
				strTitle = Strings.FindPerson;
				rc = rcFindPerson;
			}
			else if (Type == ViewType.Business)
			{
				strTitle = Strings.FindBusiness;
				rc = rcFindBusiness;
			}
			else if (Type == ViewType.Neighbor)
			{
				strTitle = Strings.FindNeighbor;
				rc = rcFindNeighbor;
			}
			else if (Type == ViewType.ReverseAddress)
			{
				strTitle = Strings.ReverseAddress;
				rc = rcReverseAddress;
			}
			else if (Type == ViewType.ReversePhone)
			{
				strTitle = Strings.ReversePhone;
				rc = rcReversePhone;
			}
			else if (Type == ViewType.YellowPages)
			{
				// Only the yellow pages title gets a literal prefix in front of its localized
				// string.
				strTitle = "Express " + Strings.YellowPages;
				rc = rcYellowPages;
			}

			if (strTitle != string.Empty)
				MainForm.Instance.SetTitle(strTitle);

			rc.Visible = true;
			rc.Focus();
		}
		/// <summary>
		/// Builds the fields for the current view once; if the view's first field already exists it
		/// returns early, and that return also skips the UpdateZipCodeFields call at the end. The
		/// person, business and yellow-pages address lists all use the item name "near_address".
		/// </summary>
		private void CreateControls()
		{
			if (Type == ViewType.Person)
			{
				if (rfFindPersonFirst != null)
					return;

				// define person fields
				rfFindPersonFirst = new RenderedFieldList("p_first", string.Empty, 0, Strings.First + ":");
				rfFindPersonLast = new RenderedFieldList("p_last", string.Empty, 0, Strings.Last + ":");
				rfFindPersonFirstType = new RenderedComboBox("p_first_type", Answers.Data.Strings.BeginsWith, 0, string.Empty);
				rfFindPersonLastType = new RenderedComboBox("p_last_type", Answers.Data.Strings.BeginsWith, 0, string.Empty);
				rfFindPersonGroup = new RenderedGroupBox(SharedStrings.Near, "p_group", StringAlignment.Center, true);
				rfFindPersonAddress = new RenderedFieldList("near_address", "", 0, "");
				rfFindPersonCity = new RenderedField("p_city", string.Empty, 0, SharedStrings.City + ":");
				rfFindPersonZip = new RenderedField("p_zip", string.Empty, 0, SharedStrings.ZIP + ":");
				rfFindPersonState = new RenderedComboBox("p_state", string.Empty, 0, SharedStrings.State + ":");

				// add fields to person control
				rcFindPerson.AddField(rfFindPersonFirst);
				rcFindPerson.AddField(rfFindPersonFirstType);
				rcFindPerson.AddField(rfFindPersonLast);
				rcFindPerson.AddField(rfFindPersonLastType);
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				rcFindPerson.BeginGroup(rfFindPersonGroup);
				rcFindPerson.AddField(rfFindPersonAddress);
				RenderedStatic rs = new RenderedStatic(Strings.AddressIntersectionAirportCode, sf, true, true, Color.Blue);
				rcFindPerson.AddStatic(rs);
				rcFindPerson.AddHalfLine();
				rcFindPerson.AddField(rfFindPersonCity);
				rcFindPerson.AddField(rfFindPersonState);
				rcFindPerson.AddField(rfFindPersonZip);
				rcFindPerson.EndGroup();
				// The same OverrideFieldStart of 4 is applied to every address list built here.
				rfFindPersonAddress.OverrideFieldStart = 4;

				// register event handlers
				rfFindPersonAddress.RenderedListItemSelected +=new RenderedListItemSelected(OnRenderedListItemSelected);
			}
			else if (Type == ViewType.Business)
			{
				if (rfFindBusinessName != null)
					return;

				// define business fields
				rfFindBusinessName = new RenderedFieldList("b_first", string.Empty, 0, SharedStrings.Name + ":");
				rfFindBusinessNameType = new RenderedComboBox("b_name_type", Answers.Data.Strings.BeginsWith, 0, string.Empty);
				rfFindBusinessGroup = new RenderedGroupBox(SharedStrings.Near, "near_group", StringAlignment.Center, true);
				rfFindBusinessAddress = new RenderedFieldList("near_address", string.Empty, 0, string.Empty);
				rfFindBusinessCity = new RenderedField("b_city", string.Empty, 0, SharedStrings.City + ":");
				rfFindBusinessState = new RenderedComboBox("b_state", string.Empty, 0, SharedStrings.State + ":");
				rfFindBusinessZip = new RenderedField("b_zip", string.Empty, 0, SharedStrings.ZIP + ":");

				// Scrolling is turned off only when the primary screen is at least 320 pixels
				// tall; on shorter screens the panel keeps its own scroll settings.
				if (Screen.PrimaryScreen.Bounds.Height >= 320)
				{
					this.rcFindBusiness.AutoScroll = false;
					this.rcFindBusiness.ShowScrollbars = false;
				}

				// add fields to business control
				rcFindBusiness.AddField(rfFindBusinessName);
				rcFindBusiness.AddField(rfFindBusinessNameType);
				// The half line of spacing after the name rows is added only when UseMotoQLogic is
				// off.
				if (!Configuration.UseMotoQLogic)
					rcFindBusiness.AddHalfLine();

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;
				rcFindBusiness.BeginGroup(rfFindBusinessGroup);
				rcFindBusiness.AddField(rfFindBusinessAddress);
				RenderedStatic rs = new RenderedStatic(Strings.AddressIntersectionAirportCode, sf, true, true, Color.Blue);
				rcFindBusiness.AddStatic(rs);
				rcFindBusiness.AddHalfLine();
				rcFindBusiness.AddField(rfFindBusinessCity);
				rcFindBusiness.AddField(rfFindBusinessState);
				rcFindBusiness.AddField(rfFindBusinessZip);
				rcFindBusiness.EndGroup();
				rfFindBusinessAddress.OverrideFieldStart = 4;

				// register event handlers
				rfFindBusinessAddress.RenderedListItemSelected +=new RenderedListItemSelected(OnRenderedListItemSelected);
			}
			else if (Type == ViewType.Neighbor)
			{
				if (rfFindNeighborAddress != null)
					return;

				// define neighbor fields
				rfFindNeighborAddress = new RenderedFieldList("n_address", string.Empty, 0, string.Empty);
				rfFindNeighborCity = new RenderedField("n_city", string.Empty, 0, SharedStrings.City + ":");
				rfFindNeighborState = new RenderedComboBox("n_state", string.Empty, 0, SharedStrings.State + ":");
				rfFindNeighborZip = new RenderedField("n_postalcode", string.Empty, 0, SharedStrings.ZIP + ":");

				// static control to label left side of text box
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Near;
				RenderedStatic rs = new RenderedStatic(SharedStrings.Address + ":", sf, true, Color.Black);

				// Neighbor and reverse-address panels always have scrolling turned off, whatever
				// the screen height.
				this.rcFindNeighbor.AutoScroll = false;
				this.rcFindNeighbor.ShowScrollbars = false;

				// add fields to neighbor control
				rcFindNeighbor.AddStatic(rs);
				rcFindNeighbor.AddField(rfFindNeighborAddress);
				rcFindNeighbor.AddHalfLine();
				rcFindNeighbor.AddField(rfFindNeighborCity);
				rcFindNeighbor.AddField(rfFindNeighborState);
				rcFindNeighbor.AddField(rfFindNeighborZip);
				rfFindNeighborAddress.OverrideFieldStart = 4;

				// register event handlers
				rfFindNeighborAddress.RenderedListItemSelected +=new RenderedListItemSelected(OnRenderedListItemSelected);
			}
			else if (Type == ViewType.ReverseAddress)
			{
				if (rfReverseAddressAddress != null)
					return;

				// define reverse address fields
				rfReverseAddressAddress = new RenderedFieldList("r_address", string.Empty, 0, string.Empty);
				rfReverseAddressCity = new RenderedField("r_city", string.Empty, 0, SharedStrings.City + ":");
				rfReverseAddressState = new RenderedComboBox("r_state", string.Empty, 0, SharedStrings.State + ":");
				rfReverseAddressZip = new RenderedField("r_postalcode", string.Empty, 0, SharedStrings.ZIP + ":");

				// static control to label left side of text box
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Near;
				RenderedStatic rs = new RenderedStatic(SharedStrings.Address + ":", sf, true, Color.Black);

				this.rcReverseAddress.AutoScroll = false;
				this.rcReverseAddress.ShowScrollbars = false;

				// add fields to reverse address control
				rcReverseAddress.AddStatic(rs);
				rcReverseAddress.AddField(rfReverseAddressAddress);
				rcReverseAddress.AddHalfLine();
				rcReverseAddress.AddField(rfReverseAddressCity);
				rcReverseAddress.AddField(rfReverseAddressState);
				rcReverseAddress.AddField(rfReverseAddressZip);
				rfReverseAddressAddress.OverrideFieldStart = 4;
			}
			else if (Type == ViewType.ReversePhone)
			{
				if (rfReversePhoneTelephone != null)
					return;

				// define reverse phone fields
				rfReversePhoneTelephone = new RenderedField("r_phonenbr", string.Empty, 0, SharedStrings.PhoneNumber + ":");
				// Required and Numeric are set before the field is added to the panel;
				// InitializeProxy still checks emptiness and length on its own.
				rfReversePhoneTelephone.Required = true;
				rfReversePhoneTelephone.Numeric = true;

				// add fields to reverse phone control
				rcReversePhone.AddField(rfReversePhoneTelephone);
				rfReversePhoneTelephone.Numeric = true;
			}
			else if (Type == ViewType.YellowPages)
			{
				if (rfYellowPagesFind != null)
					return;

				// define yellow pages fields
				rfYellowPagesFind = new RenderedFieldList("y_find", string.Empty, 0, string.Empty);
				rfYellowPagesGroup = new RenderedGroupBox(SharedStrings.Near, "y_group", StringAlignment.Center, true);
				rfYellowPagesAddress = new RenderedFieldList("near_address", string.Empty, 0, string.Empty);
				rfYellowPagesCity = new RenderedField("y_city", string.Empty, 0, SharedStrings.City + ":");
				rfYellowPagesState = new RenderedComboBox("y_state", string.Empty, 0, SharedStrings.State + ":");
				rfYellowPagesZip = new RenderedField("y_zip", string.Empty, 0, SharedStrings.ZIP + ":");

				// static control to label left side of text box
				StringFormat sfLeft = new StringFormat();
				sfLeft.Alignment = StringAlignment.Near;
				sfLeft.LineAlignment = StringAlignment.Near;
				RenderedStatic rs = new RenderedStatic(Strings.Find + ":", sfLeft, true, Color.Black);
				// The "Find:" label and the find list use the same start override of 4.
				rs.OverrideFieldStart = 4;

				// add fields to yellow pages control
				this.rcYellowPages.AddStatic(rs);
				this.rcYellowPages.AddField(rfYellowPagesFind);
				rfYellowPagesFind.OverrideFieldStart = 4;

				StringFormat sfCenter = new StringFormat();
				sfCenter.Alignment = StringAlignment.Center;
				sfCenter.LineAlignment = StringAlignment.Center;
				// UseMotoQLogic shows one sample line; otherwise two sample lines are added.
				if (Configuration.UseMotoQLogic)
				{
					rs = new RenderedStatic(Strings.SampleEntries1, sfCenter, true, true, Color.Blue);
					this.rcYellowPages.AddStatic(rs);
				}
				else
				{
					rs = new RenderedStatic(Strings.SampleEntries2, sfCenter, true, true, Color.Blue);
					this.rcYellowPages.AddStatic(rs);
					rs = new RenderedStatic(Strings.SampleEntries3, sfCenter, true, true, Color.Blue);
					this.rcYellowPages.AddStatic(rs);
				}

				// add fields to yellow pages control
				this.rcYellowPages.BeginGroup(rfYellowPagesGroup);
				this.rcYellowPages.AddField(rfYellowPagesAddress);
				rs = new RenderedStatic(Strings.AddressIntersectionAirportCode, sfCenter, true, true, Color.Blue);
				this.rcYellowPages.AddStatic(rs);
				this.rcYellowPages.AddHalfLine();
				this.rcYellowPages.AddField(rfYellowPagesCity);
				this.rcYellowPages.AddField(rfYellowPagesState);
				this.rcYellowPages.AddField(rfYellowPagesZip);
				this.rcYellowPages.EndGroup();

				rfYellowPagesAddress.OverrideFieldStart = 4;

				// register event handlers
				rfYellowPagesAddress.RenderedListItemSelected +=new RenderedListItemSelected(OnRenderedListItemSelected);
			}

			// Applies the current postal-code setting to zip fields right after a view is first
			// built.
			UpdateZipCodeFields();
		}
		/// <summary>
		/// Looks up the selected history text in the cache and, if a NearHistoryItem exists, copies
		/// its city, state and ZIP into the current view's fields. ReverseAddress and ReversePhone
		/// have no branch here.
		/// </summary>
		private void OnRenderedListItemSelected(object sender, RenderedListEventArgs e)
		{
			if (e.Item != null)
			{
				NearHistoryItem nhi = AnythingCache.Instance.Retrieve(e.Item as string, "NearHistoryItem") as NearHistoryItem;

				if (nhi != null)
				{
					if (Type == ViewType.Person)
					{
						rfFindPersonCity.StrFieldValue = nhi.City;
						rfFindPersonState.StrFieldValue = nhi.State;
						rfFindPersonZip.StrFieldValue = nhi.Zip;
					}
					else if (Type == ViewType.Business)
					{
						rfFindBusinessCity.StrFieldValue = nhi.City;
						rfFindBusinessState.StrFieldValue = nhi.State;
						rfFindBusinessZip.StrFieldValue = nhi.Zip;
					}
					else if (Type == ViewType.Neighbor)
					{
						rfFindNeighborCity.StrFieldValue = nhi.City;
						rfFindNeighborState.StrFieldValue = nhi.State;
						rfFindNeighborZip.StrFieldValue = nhi.Zip;
					}
					else if (Type == ViewType.YellowPages)
					{
						rfYellowPagesCity.StrFieldValue = nhi.City;
						rfYellowPagesState.StrFieldValue = nhi.State;
						rfYellowPagesZip.StrFieldValue = nhi.Zip;
					}
				}
			}
		}
		/// <summary>
		/// Public so callers can reapply limits after ExpressSettings.AllowAlphaNumericPostalCodes
		/// changes; fields of views not yet built are null and skipped.
		/// </summary>
		public void UpdateZipCodeFields()
		{
			// With alphanumeric codes allowed, each zip field takes up to 10 characters of any
			// kind, enough for "12345-6789".
			if (ExpressSettings.AllowAlphaNumericPostalCodes)
			{
				if (rfFindPersonZip != null)
				{
					rfFindPersonZip.LimitText = 10;
					rfFindPersonZip.Numeric = false;
				}

				if (rfFindNeighborZip != null)
				{
					rfFindNeighborZip.LimitText = 10;
					rfFindNeighborZip.Numeric = false;
				}

				if (rfFindBusinessZip != null)
				{
					rfFindBusinessZip.LimitText = 10;
					rfFindBusinessZip.Numeric = false;
				}

				if (rfReverseAddressZip != null)
				{
					rfReverseAddressZip.LimitText = 10;
					rfReverseAddressZip.Numeric = false;
				}

				if (rfYellowPagesZip != null)
				{
					rfYellowPagesZip.LimitText = 10;
					rfYellowPagesZip.Numeric = false;
				}
			}
			else
			{
				// Otherwise each zip field is limited to 5 characters and set to Numeric.
				if (rfFindPersonZip != null)
				{
					rfFindPersonZip.LimitText = 5;
					rfFindPersonZip.Numeric = true;
				}

				if (rfFindNeighborZip != null)
				{
					rfFindNeighborZip.LimitText = 5;
					rfFindNeighborZip.Numeric = true;
				}

				if (rfFindBusinessZip != null)
				{
					rfFindBusinessZip.LimitText = 5;
					rfFindBusinessZip.Numeric = true;
				}

				if (rfReverseAddressZip != null)
				{
					rfReverseAddressZip.LimitText = 5;
					rfReverseAddressZip.Numeric = true;
				}

				if (rfYellowPagesZip != null)
				{
					rfYellowPagesZip.LimitText = 5;
					rfYellowPagesZip.Numeric = true;
				}
			}
		}
		/// <summary>
		/// Only the panel matching Type is refreshed; the other panels are left unchanged.
		/// </summary>
		public void RestoreLastEntries()
		{
			switch (Type)
			{
				case ViewType.Business:
					rcFindBusiness.RefreshAllFields();
					break;
				case ViewType.Neighbor:
					rcFindNeighbor.RefreshAllFields();
					break;
				case ViewType.Person:
					rcFindPerson.RefreshAllFields();
					break;
				case ViewType.ReverseAddress:
					rcReverseAddress.RefreshAllFields();
					break;
				case ViewType.ReversePhone:
					rcReversePhone.RefreshAllFields();
					break;
				case ViewType.YellowPages:
					rcYellowPages.RefreshAllFields();
					break;
			}
		}
		/// <summary>
		/// Empties every field of the current view, the match-type and state combos included, and
		/// then invalidates the panel so it repaints. The view must already have been built, since
		/// the fields are dereferenced without null checks.
		/// </summary>
		public void ClearView()
		{
			switch (Type)
			{
				case ViewType.Business:
					rcFindBusiness.EndEditMode();
					rfFindBusinessName.StrFieldValue = string.Empty;
					rfFindBusinessNameType.StrFieldValue = string.Empty;
					rfFindBusinessAddress.StrFieldValue = string.Empty;
					rfFindBusinessCity.StrFieldValue = string.Empty;
					rfFindBusinessState.StrFieldValue = string.Empty;
					rfFindBusinessZip.StrFieldValue = string.Empty;
					rcFindBusiness.Invalidate();
					break;
				case ViewType.Neighbor:
					rcFindNeighbor.EndEditMode();
					rfFindNeighborAddress.StrFieldValue = string.Empty;
					rfFindNeighborCity.StrFieldValue = string.Empty;
					rfFindNeighborState.StrFieldValue = string.Empty;
					rfFindNeighborZip.StrFieldValue = string.Empty;
					rcFindNeighbor.Invalidate();
					break;
				case ViewType.Person:
					rcFindPerson.EndEditMode();
					rfFindPersonFirst.StrFieldValue = string.Empty;
					rfFindPersonLast.StrFieldValue = string.Empty;
					rfFindPersonAddress.StrFieldValue = string.Empty;
					rfFindPersonCity.StrFieldValue = string.Empty;
					rfFindPersonState.StrFieldValue = string.Empty;
					rfFindPersonZip.StrFieldValue = string.Empty;
					rcFindPerson.Invalidate();
					break;
				case ViewType.ReverseAddress:
					rcReverseAddress.EndEditMode();
					rfReverseAddressAddress.StrFieldValue = string.Empty;
					rfReverseAddressCity.StrFieldValue = string.Empty;
					rfReverseAddressState.StrFieldValue = string.Empty;
					rfReverseAddressZip.StrFieldValue = string.Empty;
					rcReverseAddress.Invalidate();
					break;
				case ViewType.ReversePhone:
					rcReversePhone.EndEditMode();
					rfReversePhoneTelephone.StrFieldValue = string.Empty;
					rcReversePhone.Invalidate();
					break;
				case ViewType.YellowPages:
					rcYellowPages.EndEditMode();
					rfYellowPagesFind.StrFieldValue = string.Empty;
					rfYellowPagesAddress.StrFieldValue = string.Empty;
					rfYellowPagesCity.StrFieldValue = string.Empty;
					rfYellowPagesState.StrFieldValue = string.Empty;
					rfYellowPagesZip.StrFieldValue = string.Empty;
					rcYellowPages.Invalidate();
					break;
			}
		}
		/// <summary>
		/// Clears history only on the list fields of the current view; ReversePhone has no case
		/// because its only field is a plain RenderedField.
		/// </summary>
		public void ClearHistory()
		{
			switch (Type)
			{
				case ViewType.Business:
					rfFindBusinessName.ClearHistory();
					rfFindBusinessAddress.ClearHistory();
					break;
				case ViewType.Neighbor:
					rfFindNeighborAddress.ClearHistory();
					break;
				case ViewType.Person:
					rfFindPersonFirst.ClearHistory();
					rfFindPersonLast.ClearHistory();
					rfFindPersonAddress.ClearHistory();
					break;
				case ViewType.ReverseAddress:
					rfReverseAddressAddress.ClearHistory();
					break;
				case ViewType.YellowPages:
					rfYellowPagesFind.ClearHistory();
					rfYellowPagesAddress.ClearHistory();
					break;
			}
		}
		/// <summary>
		/// ReversePhone has no city field, so the call has no effect in that view.
		/// </summary>
		public void SetCityText(string sCity)
		{
			if (Type == ViewType.Person)
				rfFindPersonCity.StrFieldValue = sCity;
			else if (Type == ViewType.Business)
				rfFindBusinessCity.StrFieldValue = sCity;
			else if (Type == ViewType.Neighbor)
				rfFindNeighborCity.StrFieldValue = sCity;
			else if (Type == ViewType.ReverseAddress)
				rfReverseAddressCity.StrFieldValue = sCity;
			else if (Type == ViewType.YellowPages)
				rfYellowPagesCity.StrFieldValue = sCity;
		}
		
		#region ISupportTabbing Members

		/// <summary>
		/// Each ISupportTabbing member forwards to the panel matching Type and returns that panel's
		/// result; the default false is reached only for a value outside the declared enum.
		/// </summary>
		public bool MoveDown()
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.MoveDown();
				case ViewType.Neighbor:
					return rcFindNeighbor.MoveDown();
				case ViewType.Business:
					return rcFindBusiness.MoveDown();
				case ViewType.ReverseAddress:
					return rcReverseAddress.MoveDown();
				case ViewType.ReversePhone:
					return rcReversePhone.MoveDown();
				case ViewType.YellowPages:
					return rcYellowPages.MoveDown();
				default:
					return false;
			}
		}

		public bool MoveUp()
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.MoveUp();
				case ViewType.Neighbor:
					return rcFindNeighbor.MoveUp();
				case ViewType.Business:
					return rcFindBusiness.MoveUp();
				case ViewType.ReverseAddress:
					return rcReverseAddress.MoveUp();
				case ViewType.ReversePhone:
					return rcReversePhone.MoveUp();
				case ViewType.YellowPages:
					return rcYellowPages.MoveUp();
				default:
					return false;
			}
		}

		/// <summary>
		/// The rocker flag is passed through to the panel unchanged.
		/// </summary>
		public bool MoveLeft(bool bRocker)
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.MoveLeft(bRocker);
				case ViewType.Neighbor:
					return rcFindNeighbor.MoveLeft(bRocker);
				case ViewType.Business:
					return rcFindBusiness.MoveLeft(bRocker);
				case ViewType.ReverseAddress:
					return rcReverseAddress.MoveLeft(bRocker);
				case ViewType.ReversePhone:
					return rcReversePhone.MoveLeft(bRocker);
				case ViewType.YellowPages:
					return rcYellowPages.MoveLeft(bRocker);
				default:
					return false;
			}
		}

		public bool MoveRight(bool bRocker)
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.MoveRight(bRocker);
				case ViewType.Neighbor:
					return rcFindNeighbor.MoveRight(bRocker);
				case ViewType.Business:
					return rcFindBusiness.MoveRight(bRocker);
				case ViewType.ReverseAddress:
					return rcReverseAddress.MoveRight(bRocker);
				case ViewType.ReversePhone:
					return rcReversePhone.MoveRight(bRocker);
				case ViewType.YellowPages:
					return rcYellowPages.MoveRight(bRocker);
				default:
					return false;
			}
		}

		public bool Action()
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.Action();
				case ViewType.Neighbor:
					return rcFindNeighbor.Action();
				case ViewType.Business:
					return rcFindBusiness.Action();
				case ViewType.ReverseAddress:
					return rcReverseAddress.Action();
				case ViewType.ReversePhone:
					return rcReversePhone.Action();
				case ViewType.YellowPages:
					return rcYellowPages.Action();
				default:
					return false;
			}
		}

		/// <summary>
		/// Focus is given only to the current panel; hidden panels are not touched.
		/// </summary>
		public bool SetFocus()
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.SetFocus();
				case ViewType.Neighbor:
					return rcFindNeighbor.SetFocus();
				case ViewType.Business:
					return rcFindBusiness.SetFocus();
				case ViewType.ReverseAddress:
					return rcReverseAddress.SetFocus();
				case ViewType.ReversePhone:
					return rcReversePhone.SetFocus();
				case ViewType.YellowPages:
					return rcYellowPages.SetFocus();
				default:
					return false;
			}
		}

		public bool LoseFocus()
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.LoseFocus();
				case ViewType.Neighbor:
					return rcFindNeighbor.LoseFocus();
				case ViewType.Business:
					return rcFindBusiness.LoseFocus();
				case ViewType.ReverseAddress:
					return rcReverseAddress.LoseFocus();
				case ViewType.ReversePhone:
					return rcReversePhone.LoseFocus();
				case ViewType.YellowPages:
					return rcYellowPages.LoseFocus();
				default:
					return false;
			}
		}

		/// <summary>
		/// A true result means the current panel consumed the key.
		/// </summary>
		public bool HandleKey(KeyEventArgs e)
		{
			switch (Type)
			{
				case ViewType.Person:
					return rcFindPerson.HandleKey(e);
				case ViewType.Neighbor:
					return rcFindNeighbor.HandleKey(e);
				case ViewType.Business:
					return rcFindBusiness.HandleKey(e);
				case ViewType.ReverseAddress:
					return rcReverseAddress.HandleKey(e);
				case ViewType.ReversePhone:
					return rcReversePhone.HandleKey(e);
				case ViewType.YellowPages:
					return rcYellowPages.HandleKey(e);
				default:
					return false;
			}
		}

		#endregion
		/// <summary>
		/// Static, so the registration in the constructor runs once per process and is shared by
		/// every DirectoriesControl.
		/// </summary>
		private static bool DoOnce = false;
	}
}
