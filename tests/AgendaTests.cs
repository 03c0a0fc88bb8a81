/*
 * Drives a console contact agenda, project.dll, by typing keys into it, then checks what the
 * screen showed and what Info.dat holds. Each run is a fresh process in its own temporary folder.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class AgendaTests
{
    // Runs the agenda from its start in a pseudo-terminal, in an empty folder, with Info.dat holding
    // the given lines; returns what the screen showed and the lines Info.dat holds at the end.
    static (string screen, string[] file) Run(string keys, params string[] lines)
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        // With no lines the file is not created, which is how the missing-file error case is
        // reached.
        if (lines.Length > 0) File.WriteAllLines(Path.Combine(dir, "Info.dat"), lines);
        string dll = Path.Combine(System.AppContext.BaseDirectory, "project.dll");
        // script -qfec runs the program under a pseudo-terminal, sends its typescript to /dev/null
        // and passes on the child's exit status.
        var p = Process.Start(new ProcessStartInfo("script", $"-qfec \"dotnet {dll}\" /dev/null")
        { WorkingDirectory = dir, RedirectStandardInput = true, RedirectStandardOutput = true });
        // Every key sequence is followed by 2 and two Enters, and closing input afterward keeps
        // the program from waiting for more.
        p.StandardInput.Write(keys + "2\n\n");
        p.StandardInput.Close();
        string screen = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        string file = Path.Combine(dir, "Info.dat");
        return (screen, File.Exists(file) ? File.ReadAllLines(file) : null);
    }

    [Fact]
    public void AddAppendsALinePerContact()
    {
        var (_, file) = Run("1\n1\nAna\nLopez\n555\nCalle 1\na@x.com\n\n1\n1\nLuis\nPerez\n777\nCalle 2\nl@x.com\n\n");
        // Each contact becomes name and surname, four spaces, the phone, three spaces, the
        // address, three spaces, the email and a trailing space.
        Assert.Equal(new[] { "Ana Lopez    555   Calle 1   a@x.com ", "Luis Perez    777   Calle 2   l@x.com " }, file);
    }

    [Fact]
    public void ShowListsEveryLineOrError()
    {
        Assert.Contains("Error", Run("1\n2\n\n").screen);
        // An unknown key must not surface an exception.
        Assert.DoesNotContain("Exception", Run("x\n").screen);
        var (screen, _) = Run("1\n2\n\n", "Ana Lopez 555", "Luis Perez 777");
        Assert.Contains("Nombre:   Apellido:", screen);
        Assert.Contains("Ana Lopez 555", screen);
        Assert.Contains("Luis Perez 777", screen);
    }

    [Fact]
    public void SearchShowsOnlyLinesHoldingTheText()
    {
        var (screen, _) = Run("1\n3\n777\n\n", "Ana Lopez 555", "Luis Perez 777");
        // Only text after the result heading is checked, so menus and typed input shown earlier
        // cannot satisfy the asserts.
        string found = screen.Substring(screen.IndexOf("Informacion de contacto"));
        Assert.Contains("Luis Perez 777", found);
        Assert.DoesNotContain("Ana Lopez", found);
    }

    [Fact]
    public void DeleteRemovesEveryLineHoldingTheText()
    {
        var (screen, file) = Run("1\n4\nAna\n\n\n", "Ana Lopez 555", "Luis Perez 777", "Ana Ruiz 999");
        Assert.Contains("Contacto eliminado correctamente", screen);
        Assert.Equal(new[] { "Luis Perez 777" }, file);
    }

    [Fact]
    public void EditReplacesTheLinesHoldingTheText()
    {
        var (_, file) = Run("1\n5\nAna\nMaria\nSoto\n123\nCalle 9\nm@x.com\n\n", "Ana Lopez 555", "Luis Perez 777", "Ana Ruiz 999");
        // Both Ana lines go, and one edited line is appended after the untouched contact.
        Assert.Equal(new[] { "Luis Perez 777", "Maria Soto    123   Calle 9   m@x.com " }, file);
        // A name that no line holds leaves the file as it was.
        Assert.Equal(new[] { "Luis Perez 777" }, Run("1\n5\nZoe\n\n", "Luis Perez 777").file);
    }
}
