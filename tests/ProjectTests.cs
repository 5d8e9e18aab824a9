/*
 * Tests the project list as fetched from a local server process. StartUnlockedWithServer starts
 * the server with TwoProjects, stores its address in the app, enters demo mode and waits for both
 * rows. Entries reads the ProjectListEntry of each cell; Rows and TapPin work on those entries.
 * The tests check that the list survives restarts, that search filters by number and by name, that
 * pins reorder the list and persist, and that a stopped server leaves the stored list with a
 * notice.
 */
using System;
using System.IO;
using System.Linq;
using CalneVel.Control.Input;
using PhotoApp.Control;
using PhotoApp.Host;
using PhotoApp.LocalDatabase.Entry;
using PhotoApp.ViewModel;
using PhotoApp.Xtra.Storage;
using Xamarin.Forms;
using Xunit;

namespace PhotoApp.Tests
{
    public class ProjectTests : AppTest
    {
        /// <summary>
        /// Project 12 has Reparatur set, which shows as "2077 (R)".
        /// </summary>
        private const string TwoProjects = "[{\"Id\":11,\"PrjNr\":\"1042\",\"Suchbegriff\":\"Neubau Halle\",\"Reparatur\":false},"
            + "{\"Id\":12,\"PrjNr\":\"2077\",\"Suchbegriff\":\"Dach Sanierung\",\"Reparatur\":true}]";

        private CodexServerProcess StartUnlockedWithServer()
        {
            var server = new CodexServerProcess(Path.Combine(DataFolder, "server"), TwoProjects);
            Start();
            // The address is stored after the first Start, and the projects are fetched once demo
            // mode is entered.
            server.SaveAddressInApp();
            Tap(ButtonWithText("Demo Modus"));
            WaitFor(() => Rows().Length == 2, "the server's projects");
            return server;
        }

        /// <summary>Restarts the app and waits until it has fetched the projects again.</summary>
        private static void RestartAndFetch()
        {
            // Taken before Start, so a sync time at or after it proves that this run fetched the
            // list.
            DateTime start = DateTime.Now;
            Start();
            WaitFor(() => AppSettings.SYNCTIME_Projekte >= start, "the projects fetched");
        }

        /// <summary>
        /// Each cell's view is a Grid whose first child is the ProjectListEntry.
        /// </summary>
        private static ProjectListEntry[] Entries() => Run(() => Find<ListView>(Content).TemplatedItems.Cast<ViewCell>()
            .Select(c => (ProjectListEntry)((Grid)c.View).Children[0]).ToArray());

        /// <summary>The project numbers of the rows shown, top to bottom.</summary>
        private static string[] Rows() => Run(() => Entries().Select(e => e.Project.PrjNr).ToArray());

        private static void TapPin(string prjNr) => Tap(Run(() => Entries().Single(e => e.Project.PrjNr == prjNr).FindByName<Image>("pin_icon")));

        [Fact]
        public void ProjectsFromServerSurviveRestartFilterPinAndOpen()
        {
            using var server = StartUnlockedWithServer();
            Assert.Equal(new[] { "1042", "2077" }, Rows());
            Assert.Equal(new[] { "2077 (R)", "Dach Sanierung", "(0 Dateien)" }, AppHost.VisibleTexts(Entries()[1]));
            // "Bilder Export" is hidden while no project has files.
            Assert.DoesNotContain("Bilder Export", Texts);
            // An item for project 12 makes its count read "(1 Dateien)" after the restart.
            Run(() => ViewModel<ProjectViewModel>().Model.ProjectItems.Add(new ProjektItem { IDProjekt = 12, CreationTime = DateTime.Now }));
            RestartAndFetch();
            Assert.Equal(new[] { "1042", "2077" }, Rows());
            Assert.Equal(new[] { "1042", "Neubau Halle", "(0 Dateien)" }, AppHost.VisibleTexts(Entries()[0]));
            Assert.Equal("(1 Dateien)", AppHost.VisibleTexts(Entries()[1]).Last());
            Assert.Contains("Bilder Export", Texts);

            CleanEntry search = Find<CleanEntry>(Content, e => e.Placeholder == "Suchen");
            // "sanier" matches "Dach Sanierung" despite the capital S. "10" matches only the
            // number 1042.
            Run(() => search.Text = "sanier");
            Assert.Equal(new[] { "2077" }, Rows());
            Run(() => search.Text = "10");
            Assert.Equal(new[] { "1042" }, Rows());
            Run(() => search.Text = "");

            // A pinned project moves to the top, stays there after a restart, and a second tap
            // unpins it.
            TapPin("2077");
            Assert.Equal(new[] { "2077", "1042" }, Rows());
            RestartAndFetch();
            Assert.Equal(new[] { "2077", "1042" }, Rows());
            TapPin("2077");
            Assert.Equal(new[] { "1042", "2077" }, Rows());

            // Selecting the entry's project opens that project's item list, titled with its name.
            Run(() => Find<ListView>(Content).SelectedItem = Entries()[1].Project);
            AppHost.Settle();
            Assert.IsType<ProjectItemsViewModel>(ViewModel<object>());
            Assert.Equal("Dach Sanierung", Title);
        }

        [Fact]
        public void UnreachableServerKeepsTheStoredList()
        {
            using var server = StartUnlockedWithServer();
            Assert.Empty(Phone.Questions);
            // With the server stopped, the next start cannot fetch the list.
            server.Stop();

            Start();
            // Exactly one notice says that the stored list is shown, and its rows stay.
            WaitFor(() => Phone.Questions.Count == 1, "the notice");
            Assert.Contains("gespeicherte Liste", Phone.Questions[0].Message);
            Assert.Equal(new[] { "1042", "2077" }, Rows());
            // Pull to refresh fails the same way and adds a second notice.
            Execute(ViewModel<ProjectViewModel>().RefreshCommand);
            WaitFor(() => Phone.Questions.Count == 2, "the notice on pull to refresh");
            Assert.Equal(new[] { "1042", "2077" }, Rows());
        }
    }
}
