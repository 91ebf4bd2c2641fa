/*
 * Checks the Program's printer and simplifier by comparing printed strings, building trees with
 * its static AddC, MultC, NegC, VC and ConsC helpers. One test captures Main's console output by
 * swapping Console.Out.
 */
using System;
using System.IO;
using Xunit;
using static ArithmSimplify.Program;

namespace ArithmSimplify.Tests
{
  public class ProgramTests
  {
    private static string Simplified(Expr e)
    {
      return Str(Simplify(e));
    }
    
    [Fact]
    public void MainPrintsTheDemoAndItsSimplifiedForm()
    {
      var output = new StringWriter();
      var console = Console.Out;
      Console.SetOut(output);
      try
      {
        Program.Main();
      }
      finally
      {
        // Restoring in finally keeps a failing Main from leaving later tests writing into this
        // StringWriter.
        Console.SetOut(console);
      }
      // Main prints two lines: the demo expression, then its simplified form.
      Assert.Equal("1 + 1 * x + 1 + 0 * 2 + a + 2" + Environment.NewLine + "x + 4" + Environment.NewLine,
        output.ToString());
    }
    
    [Fact]
    public void StrPrintsEveryNodeAndNothingForAnUnmatchedOne()
    {
      Assert.Equal("x * 2 + -y", Str(AddC(MultC(VC("x"), ConsC(2)), NegC(VC("y")))));
      // A null tree matches no node, so Str yields an empty string.
      Assert.Equal("", Str(null));
    }
    
    [Fact]
    public void ProductRules()
    {
      Assert.Equal("6", Simplified(MultC(ConsC(2), ConsC(3))));
      Assert.Equal("x", Simplified(MultC(ConsC(1), VC("x"))));
      Assert.Equal("0", Simplified(MultC(ConsC(0), VC("x"))));
      Assert.Equal("x * 2", Simplified(MultC(ConsC(2), VC("x"))));
      // (x * 3) * 2 folds both constants into one, giving x * 6, with the constant kept on the
      // right.
      Assert.Equal("x * 6", Simplified(MultC(MultC(VC("x"), ConsC(3)), ConsC(2))));
    }
    
    [Fact]
    public void SumRules()
    {
      Assert.Equal("x", Simplified(AddC(ConsC(0), VC("x"))));
      Assert.Equal("x", Simplified(AddC(VC("x"), ConsC(0))));
      Assert.Equal("5", Simplified(AddC(ConsC(2), ConsC(3))));
      Assert.Equal("x + 2", Simplified(AddC(ConsC(2), VC("x"))));
      Assert.Equal("x + 3", Simplified(AddC(AddC(VC("x"), ConsC(1)), ConsC(2))));
    }
    
    [Fact]
    public void NegationRules()
    {
      Assert.Equal("-2", Simplified(NegC(ConsC(2))));
      Assert.Equal("-x", Simplified(NegC(VC("x"))));
    }
  }
}
