/*
 * Lets the user pick the point feature code and edit the section sweep and length values, storing
 * each choice in ApplicationSettings. Choosing a code in the combo box updates the current and
 * last feature, point width and recent list, then rebuilds the recent list. Picking a recent entry
 * just selects it in the combo box, so it takes the same path. Both text boxes are checked when
 * focus leaves them.
 */
using BELMETO.Models;
using BELRORO.Forms;
using System;
using System.Linq;
using System.Windows.Forms;
using BELMETO;

namespace BELRORO.Modes
{
	public partial class AddPointPanel : UserControl, ISetup
	{
		/// <summary>
		/// Set only by the second constructor; with the parameterless one, SetupMenu never runs and
		/// the recent list keeps its designer placeholder items.
		/// </summary>
		private AddPointMode parentMode;

		public AddPointPanel()
		{
			InitializeComponent();
			SetupText();
		}

		public AddPointPanel(AddPointMode parentMode)
		{
			InitializeComponent();
			SetupText();
			this.parentMode = parentMode;
			// Runs after parentMode is set, because selecting the last feature raises
			// comboBoxCode_SelectedIndexChanged, which uses parentMode to give focus back to the
			// scene.
			SetupMenu();
		}

		public void SetupText()
		{
			groupPointOptions.Text = Program.Language["LD_0012"] + ":";
			LabelCode.Text = Program.Language["CO_CODE"] + ":";
			LabelRecents.Text = Program.Language["LD_0003"] + ":";
			buttonExitMode.Text = Program.Language["MD_EXIT"];
			LabelSectionSweep.Text = Program.Language["GU_0046"] + ":";
			LabelSectionLength.Text = Program.Language["GU_0006"] + ":";
		}

		public void SetupMenu()
		{
			comboBoxCode.Items.Clear();
			foreach (PointFeature feature in ApplicationSettings.Feature.PointFeatures)
			{
				comboBoxCode.Items.Add(feature);
			}
			// The last feature is restored only if it is still among the point features. Setting
			// it also raises the selection handler, which updates the current feature and the
			// recent list.
			if (ApplicationSettings.Feature.LastPointFeature != null && ApplicationSettings.Feature.PointFeatures.Contains(ApplicationSettings.Feature.LastPointFeature))
			{
				comboBoxCode.SelectedItem = ApplicationSettings.Feature.LastPointFeature;
			}

			ReloadRecents();
			entrySectionSweep.Text = ApplicationSettings.Section.SweepDistance.ToString();
			entrySectionLength.Text = ApplicationSettings.Section.Length.ToString();
		}

		public void ReloadRecents()
		{
			// The handler is detached while rebuilding, so clearing and reselecting do not push an
			// item back into the combo box, which would call this method again.
			listboxRecentCodes.SelectedIndexChanged -= listboxRecentCodes_SelectedIndexChanged;
			listboxRecentCodes.Items.Clear();
			for (int i = 0; i < ApplicationSettings.Feature.RecentPointFeatures.Count; i++)
			{
				listboxRecentCodes.Items.Add(ApplicationSettings.Feature.RecentPointFeatures[i]);
				if (ApplicationSettings.Feature.CurrentPointFeature == ApplicationSettings.Feature.RecentPointFeatures[i])
				{
					listboxRecentCodes.SelectedItem = ApplicationSettings.Feature.CurrentPointFeature;
				}
			}
			listboxRecentCodes.SelectedIndexChanged += listboxRecentCodes_SelectedIndexChanged;
		}

		public PointFeature GetFeature()
		{
			// The exact type check also rejects subclasses of PointFeature; null means no usable
			// code is selected.
			if (comboBoxCode.SelectedItem != null && comboBoxCode.SelectedItem.GetType() == typeof(PointFeature))
			{
				return comboBoxCode.SelectedItem as PointFeature;
			}
			else
			{
				return null;
			}
		}

		private void comboBoxCode_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when typed text matches no item; then only the recent list is
			// rebuilt.
			if (comboBoxCode.SelectedIndex != -1 && comboBoxCode.SelectedItem.GetType() == typeof(PointFeature))
			{
				PointFeature f = comboBoxCode.SelectedItem as PointFeature;
				ApplicationSettings.Feature.CurrentPointFeature = f;
				ApplicationSettings.Feature.LastPointFeature = f;
				ApplicationSettings.Feature.CurrentPointWidth = f.Width;
				ApplicationSettings.Feature.AddRecentFeature(f);
			}
			ReloadRecents();
			(this.parentMode?.Scene?.ParentView as IPointCloudView)?.GetCurrentScene()?.Focus();
		}

		private void buttonExitMode_Click(object sender, EventArgs e)
		{
			parentMode.CloseMode(true);
		}

		private void comboBoxCode_Leave(object sender, EventArgs e)
		{
			if (comboBoxCode.SelectedItem == null)
			{
				// Typed text is compared with each feature's ToString and the first match is
				// selected. If nothing matches, the text is left as typed and nothing is selected.
				if (comboBoxCode.Text != "")
				{
					foreach (PointFeature f in ApplicationSettings.Feature.PointFeatures)
					{
						if (f.ToString() == comboBoxCode.Text)
						{
							if (comboBoxCode.Items.Contains(f))
							{
								comboBoxCode.SelectedItem = f;
							}
							else
							{
								comboBoxCode.Items.Add(f);
								comboBoxCode.SelectedItem = f;
							}
							break;
						}
					}
				}
				else
				{
					// With empty text the fallback order is: the last feature, then the first
					// item, else the text is cleared.
					if (ApplicationSettings.Feature.LastPointFeature != null && comboBoxCode.Items.Contains(ApplicationSettings.Feature.LastPointFeature))
					{
						comboBoxCode.SelectedItem = ApplicationSettings.Feature.LastPointFeature;
					}
					else if (comboBoxCode.Items.Count > 0)
					{
						comboBoxCode.SelectedItem = comboBoxCode.Items[0];
					}
					else
					{
						comboBoxCode.Text = "";
					}
				}

			}
			else
			{
				// Replaces any half-edited text with the selected item's display string.
				comboBoxCode.Text = comboBoxCode.SelectedItem.ToString();
			}
			(this.parentMode?.Scene?.ParentView as IPointCloudView)?.GetCurrentScene()?.Focus();
		}

		private void listboxRecentCodes_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(listboxRecentCodes.SelectedItem == null)
			{
				return;
			}
			PointFeature item = listboxRecentCodes.SelectedItem as PointFeature;
			// The combo box handler then calls AddRecentFeature and reloads this list, with this
			// handler detached during the reload.
			if (comboBoxCode.Items.Contains(item))
			{
				comboBoxCode.SelectedItem = item;
			}
		}

		private void comboBoxCode_KeyDown(object sender, KeyEventArgs e)
		{
			// Any key press closes the drop-down, so suggestions come only from autocomplete.
			comboBoxCode.DroppedDown = false;
		}

		private void entrySectionSweep_Leave(object sender, EventArgs e)
		{
			// Check for numerical value
			double val;
			// If Number False: Throw Warning; 
			// If Number True: Set Value
			if (!double.TryParse(entrySectionSweep.Text, out val))
			{
				BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0004"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entrySectionSweep.Text = ApplicationSettings.Section.SweepDistance.ToString();
			} else
			{
				ApplicationSettings.Section.SweepDistance = val;
			}
		}

		private void entrySectionLength_Leave(object sender, EventArgs e)
		{
			// Check for numerical value
			double val;
			// If Number False: Throw Warning; 
			// If Number True: Set Value
			if (!double.TryParse(entrySectionLength.Text, out val))
			{
				BELMETOMessageBox.Show(string.Format(Program.Language.NotANumber, Program.Language["GU_0006"]), Program.Language.InvalidInput, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				entrySectionLength.Text = ApplicationSettings.Section.Length.ToString();
			}
			else
			{
				ApplicationSettings.Section.Length = val;
			}
		}
	}
}
