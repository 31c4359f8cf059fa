using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace storybox
{
	/// <summary>
	/// The open project's title, author, options and word-count goals, with the goals of each
	/// story. Nothing is written before OK; the page shown last is kept in the project.
	/// </summary>
	public partial class ProjectSettings : RadForm
	{
		/// <summary>
		/// The stories in list order with their goals as edited, written to the stories on OK.
		/// </summary>
		private List<Story> m_stories = new List<Story>();
		private List<int> m_wordCountGoals = new List<int>();
		private List<int> m_dailyWordCountGoals = new List<int>();

		/// <summary>
		/// The list index of the story whose goals the spin editors show, -1 before the first.
		/// </summary>
		private int m_story = -1;

		public ProjectSettings()
		{
			InitializeComponent();
		}

		private void ProjectSettings_Load(object sender, EventArgs e)
		{
			SBProject project = Program.Project;
			// A page number that this dialog does not have leaves the first page shown.
			if (project.ProjectSettingsPage < pageView.Pages.Count)
			{
				pageView.Pages[project.ProjectSettingsPage].Select();
			}
			txtTitle.Text = project.Title;
			txtAuthor.Text = project.Author;
			chkRememberLastView.Checked = project.RememberLastView;
			chkDisplaySessionWordCount.Checked = project.DisplaySessionWordCountText;
			// While goals are calculated these are the sums of the stories' goals.
			txtWordCountGoal.Value = project.WordCountGoal;
			txtDailyWordCountGoal.Value = project.DailyWordCountGoal;
			chkCalculateGoals.Checked = project.CalculateGoals;

			foreach (Story story in project.Stories)
			{
				m_stories.Add(story);
				m_wordCountGoals.Add(story.WordCountGoal);
				m_dailyWordCountGoals.Add(story.DailyWordCountGoal);
				cboStory.Items.Add(new RadListDataItem(story.Title));
			}
			txtStoryWordCountGoal.Enabled = txtStoryDailyWordCountGoal.Enabled = m_stories.Count > 0;
			cboStory.SelectedIndex = 0;
		}

		private void chkCalculateGoals_CheckedChanged(object sender, EventArgs e)
		{
			txtWordCountGoal.Enabled = txtDailyWordCountGoal.Enabled = !chkCalculateGoals.Checked;
		}

		/// <summary>
		/// Keeps the goals shown for the story left, then shows those of the story picked.
		/// </summary>
		private void cboStory_SelectedIndexChanged(object sender, Telerik.WinControls.UI.Data.PositionChangedEventArgs e)
		{
			KeepStoryGoals();
			m_story = cboStory.SelectedIndex;
			if (m_story >= 0)
			{
				txtStoryWordCountGoal.Value = m_wordCountGoals[m_story];
				txtStoryDailyWordCountGoal.Value = m_dailyWordCountGoals[m_story];
			}
		}

		private void KeepStoryGoals()
		{
			if (m_story >= 0)
			{
				m_wordCountGoals[m_story] = (int)txtStoryWordCountGoal.Value;
				m_dailyWordCountGoals[m_story] = (int)txtStoryDailyWordCountGoal.Value;
			}
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			SBProject project = Program.Project;
			project.Title = txtTitle.Text;
			project.Author = txtAuthor.Text;
			project.RememberLastView = chkRememberLastView.Checked;
			project.DisplaySessionWordCountText = chkDisplaySessionWordCount.Checked;
			// The project's own goals are set after the switch, as they are kept only while it is
			// off.
			project.CalculateGoals = chkCalculateGoals.Checked;
			project.WordCountGoal = (int)txtWordCountGoal.Value;
			project.DailyWordCountGoal = (int)txtDailyWordCountGoal.Value;

			KeepStoryGoals();
			for (int i = 0; i < m_stories.Count; i++)
			{
				m_stories[i].WordCountGoal = m_wordCountGoals[i];
				m_stories[i].DailyWordCountGoal = m_dailyWordCountGoals[i];
			}

			project.Commit();
			project.Stories.CommitStories();
			Close();
		}

		private void ProjectSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
			Program.Project.ProjectSettingsPage = pageView.Pages.IndexOf(pageView.SelectedPage);
		}
	}
}
