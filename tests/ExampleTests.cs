/*
 * Runs the whole program with console output captured, restoring the console even if it throws,
 * then checks that a Kuzya clip was played and that the last line reports the map load.
 */
using System;
using System.IO;
using Xunit;

public class ExampleTests : Game
{
    [Fact]
    public void ExamplePlaysKuzyasRoomThroughToTheMap()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("clip: kuzya_goSleep", output.ToString());
        Assert.EndsWith("loaded scene: Map, Level 1, KuzyaRoom key 42", output.ToString().Trim());
    }
}
