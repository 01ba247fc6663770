/*
 * Runs the compiled parking program end to end and checks what it prints and what it leaves in
 * Autoparking.xml. Each test builds one string of menu keys with the helpers Create, Add and
 * Searches and passes it to Run. Run starts the program in the test's own temporary directory and
 * returns the console text, which Printed turns into plate numbers. The tests read the XML file
 * directly, and some edit it between two runs, so one run can start from another run's saved data.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace C_Sharp_Exam.Tests
{
    /// <summary>
    /// Each test runs the built program as a user does: in a terminal (util-linux script, since the
    /// menu waits on Console.ReadKey), with its keys on standard input, in a fresh working directory.
    /// </summary>
    public class MenuTests : IDisposable
    {
        /// <summary>
        /// Menu 1, item 1, then "k" to pass the pause that follows.
        /// </summary>
        const string Create = "1\n1\nk";
        /// <summary>
        /// Short dates in the current culture, the form the tests type as dates and expect in the
        /// file and in printed cars.
        /// </summary>
        static readonly string Today = DateTime.Today.ToShortDateString();
        static readonly string Yesterday = DateTime.Today.AddDays(-1).ToShortDateString();
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets an empty directory, and
        /// Dispose deletes it with all its contents.
        /// </summary>
        readonly string dir = Directory.CreateTempSubdirectory("parking").FullName;

        string XmlPath => Path.Combine(dir, "Autoparking.xml");

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Menu 2 with make, colour "red", plate and year 2001; no "k" follows, so the next menu
        /// key comes straight after the year.
        /// </summary>
        static string Add(string marka, string number)
        {
            return $"2\n{marka}\nred\n{number}\n2001\n";
        }

        /// <summary>Types the keys, then 9 to exit; the program must end cleanly.</summary>
        string Run(string keys)
        {
            var start = new ProcessStartInfo("script")
            {
                WorkingDirectory = dir,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // -q quiets script, -e makes it return the child's exit code, and -c gives the
            // command; /dev/null discards the typescript file.
            start.ArgumentList.Add("-qec");
            start.ArgumentList.Add($"dotnet \"{typeof(Parking).Assembly.Location}\"");
            start.ArgumentList.Add("/dev/null");
            using var process = Process.Start(start);
            // Output is read asynchronously before any input is written, so a full output pipe
            // cannot stall the program while the test is still writing keys.
            var output = process.StandardOutput.ReadToEndAsync();
            process.StandardInput.Write(keys + "9\n");
            // Closing stdin ends the key stream after the final 9.
            process.StandardInput.Close();
            // A program that hangs is killed after 60 seconds, so the test ends instead of waiting
            // forever.
            if (!process.WaitForExit(60000))
            {
                process.Kill(true);
            }
            Assert.Equal(0, process.ExitCode);
            return output.Result.Replace("\r\n", "\n");
        }

        /// <summary>The plates of the cars that Auto.Print wrote, in order.</summary>
        static string[] Printed(string output)
        {
            // Without Singleline, .* stops at the line end, so "Number: BB2222;\n" yields BB2222.
            return Regex.Matches(output, @"Number: (.*);").Select(m => m.Groups[1].Value).ToArray();
        }

        string[] FileNumbers()
        {
            return XDocument.Load(XmlPath).Root.Elements("NewAuto").Select(e => (string)e.Element("Number")).ToArray();
        }

        /// <summary>Each search of menu 6 over two cars in memory, split at its "Press any key".</summary>
        string[] Searches(params string[] searches)
        {
            // Both cars are added without Create, so they exist only in memory. Piece i of the
            // split holds the output of search i.
            return Run(Add("Lada", "AA1111") + Add("Opel", "BB2222") + string.Concat(searches.Select(s => $"6\n{s}k")))
                .Split("Press any key");
        }

        [Fact]
        public void CreateWritesEmptyRootOverStoredCars()
        {
            // The second Create runs after a car was stored, so the file must hold only an empty
            // root afterwards.
            Run(Create + Add("Lada", "AA1111") + Create);
            var root = XDocument.Load(XmlPath).Root;
            Assert.Equal("root", root.Name.LocalName);
            Assert.Empty(root.Elements());
        }

        [Fact]
        public void LoadBringsAllCarsFromFile()
        {
            Run(Create + Add("Lada", "AA1111") + Add("Opel", "BB2222"));
            Assert.Equal(new[] { "AA1111", "BB2222" }, Printed(Run("1\n2\nk5\nk")));
        }

        [Fact]
        public void LoadByDateBringsOnlyCarsRegisteredThatDay()
        {
            Run(Create + Add("Lada", "AA1111") + Add("Opel", "BB2222"));
            var doc = XDocument.Load(XmlPath);
            // The last car's date is moved back one day, so a load by today's date should bring
            // only AA1111.
            doc.Root.Elements("NewAuto").Last().Element("Regisrty").Value = Yesterday;
            doc.Save(XmlPath);
            Assert.Equal(new[] { "AA1111" }, Printed(Run($"1\n3\n{Today}\nk5\nk")));
        }

        [Fact]
        public void DeleteRemovesFile()
        {
            Run(Create + "1\n4\nk");
            Assert.False(File.Exists(XmlPath));
        }

        [Fact]
        public void AddWritesCarWithNewIdToFileAndList()
        {
            string output = Run(Create + Add("Lada", "AA1111") + "5\nk");
            var car = XDocument.Load(XmlPath).Root.Element("NewAuto");
            var id = Guid.Parse(car.Attribute("id").Value);
            Assert.NotEqual(Guid.Empty, id);
            Assert.Equal(new[] { "Lada", "red", "AA1111", "2001", Today }, car.Elements().Select(e => e.Value));
            Assert.Contains($"id: {id};", output);
            Assert.Equal(new[] { "AA1111" }, Printed(output));
        }

        [Fact]
        public void WithoutFileAddKeepsCarInMemoryOnlyAndLoadBringsNothing()
        {
            // With no file, the load leaves the in-memory car in place, and the car keeps
            // Guid.Empty as its id.
            string output = Run(Add("Lada", "AA1111") + "1\n2\nk5\nk");
            Assert.False(File.Exists(XmlPath));
            Assert.Equal(new[] { "AA1111" }, Printed(output));
            Assert.Contains($"id: {Guid.Empty};", output);
        }

        [Fact]
        public void RemoveTakesWholeCarOutOfFileAndList()
        {
            // Lada and Kia share AA1111, and one removal must take out both; removing CC3333 then
            // leaves only BB2222 in the list, the file and a fresh load.
            string output = Run(Create + Add("Lada", "AA1111") + Add("Opel", "BB2222") + Add("Kia", "AA1111") + Add("Audi", "CC3333")
                + "3\nAA1111\nk3\nCC3333\nk5\nk");
            Assert.Equal(new[] { "BB2222" }, Printed(output));
            Assert.Equal(new[] { "BB2222" }, FileNumbers());
            Assert.Equal(new[] { "BB2222" }, Printed(Run("1\n2\nk5\nk")));
        }

        [Fact]
        public void EditChangesColourAndYearInFileAndList()
        {
            string output = Run(Create + Add("Lada", "AA1111") + Add("Opel", "BB2222") + "4\nBB2222\nblue\n2010\nk5\nk");
            var cars = XDocument.Load(XmlPath).Root.Elements("NewAuto").ToArray();
            Assert.Equal(new[] { "Lada", "red", "AA1111", "2001", Today }, cars[0].Elements().Select(e => e.Value));
            Assert.Equal(new[] { "Opel", "blue", "BB2222", "2010", Today }, cars[1].Elements().Select(e => e.Value));
            Assert.Contains("Marka: Opel;\nColor: blue;\nNumber: BB2222;\nYear: 2010;", output);
        }

        [Fact]
        public void PrintShowsEveryCarInOrder()
        {
            string output = Run(Add("Lada", "AA1111") + Add("Opel", "BB2222") + "5\nk");
            Assert.Equal(new[] { "AA1111", "BB2222" }, Printed(output));
            Assert.Contains($"Marka: Opel;\nColor: red;\nNumber: BB2222;\nYear: 2001;\nRegisrty: {Today}\n", output);
        }

        [Fact]
        public void SearchByMakePrintsOnlyThatMake()
        {
            Assert.Equal(new[] { "BB2222" }, Printed(Searches("1\nOpel\n")[0]));
        }

        [Fact]
        public void SearchByIndexPrintsThatCarOrErrorOutOfRange()
        {
            // Index 1 returns the second car, so indices start at 0, and index 2 is past the end
            // of a two-car list.
            string[] found = Searches("2\n1\n", "2\n2\n");
            Assert.Equal(new[] { "BB2222" }, Printed(found[0]));
            Assert.Empty(Printed(found[1]));
            Assert.Contains("Error! Out of range!", found[1]);
        }

        [Fact]
        public void SearchByDatePrintsCarsRegisteredThatDay()
        {
            string[] found = Searches($"3\n{Today}\n", $"3\n{Yesterday}\n");
            Assert.Equal(new[] { "AA1111", "BB2222" }, Printed(found[0]));
            Assert.Empty(Printed(found[1]));
        }

        [Fact]
        public void UnknownItemRedrawsMenuAndNineExits()
        {
            // "7" makes the menu draw a second time before "9" exits, so the menu text appears
            // twice and the split gives 3 pieces.
            Assert.Equal(3, Run("7\n").Split("9-Exit").Length);
        }
    }
}
