/*
 * Exercises the excluded-applications list. Adding a path that is already present is refused and
 * the first title is kept. Lookups work by full path, by title or by bare file name, and return
 * null when nothing matches, including after a removal.
 */
using TouchControl_configuration;
using Xunit;

namespace Tests
{
    public class ExcludedApplicationsTests
    {
        [Fact]
        public void ListRefusesASecondPathAndFindsByPathTitleAndFileName()
        {
            ExcludedApplications list = new ExcludedApplications();
            Assert.True(list.Add("/apps/calc.exe", "Calculator"));
            // The same path with a new title is refused, so the count below stays at 2.
            Assert.False(list.Add("/apps/calc.exe", "Other"));
            Assert.True(list.Add("/apps/notes.exe", "Notes"));

            Assert.Equal(2, list.ExApps.Count);
            Assert.Equal("Calculator", list.FindByPath("/apps/calc.exe").Title);
            Assert.Equal("/apps/notes.exe", list.FindByTitle("Notes").Path);
            Assert.Equal("Notes", list.FindByFilename("notes.exe").Title);
            Assert.Null(list.FindByPath("/apps/none.exe"));

            list.Remove(list.FindByTitle("Notes"));
            Assert.Null(list.FindByFilename("notes.exe"));
        }
    }
}
