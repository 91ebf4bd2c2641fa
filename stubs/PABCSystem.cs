// Stand-in for the PascalABC.NET runtime units (PABCSystem, PABCExtensions, __RedirectIOMode) that
// src/Program.cs calls. No registry serves that runtime; this file was written from the program's
// calls alone and holds only the members it uses.
using System;
using System.Collections.Generic;

namespace PABCSystem
{
  public static class PABCSystem
  {
    public static bool IsConsoleApplication;
    
    public static Dictionary<string, string> __CONFIG__ = new Dictionary<string, string>();
    
    public static bool IsTest<T>(object obj, ref T result)
    {
      if (obj is T value)
      {
        result = value;
        return true;
      }
      return false;
    }
  }
}

namespace PABCSystem_implementation______
{
  public static class PABCSystem_implementation______
  {
    public static void __InitModule__()
    {
    }
    
    public static void __FinalizeModule__()
    {
    }
    
    public static void Println<T>(IEnumerable<T> items)
    {
      Console.WriteLine(string.Concat(items));
    }
  }
}

namespace PABCExtensions_implementation______
{
  public static class PABCExtensions_implementation______
  {
    public static void __InitModule__()
    {
    }
  }
}

namespace __RedirectIOMode_implementation______
{
  public static class __RedirectIOMode_implementation______
  {
    public static void __InitModule__()
    {
    }
  }
}
