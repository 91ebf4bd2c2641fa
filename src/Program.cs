/*
 * Builds an arithmetic expression tree from Add, Mult, Neg, Cons and V nodes, prints it,
 * simplifies it and prints the result. Simplify walks the tree bottom-up and hands each rebuilt
 * node to Simplify1, which applies at most one local rewrite at that node's root. Str renders any
 * tree as infix text. Main calls __InitModule__ before the demo and finalizes the runtime module
 * afterwards.
 */
using System;
using System.Numerics;
using PABCSystem;
using static PABCSystem.PABCSystem;
using static PABCSystem_implementation______.PABCSystem_implementation______;
using static PABCExtensions_implementation______.PABCExtensions_implementation______;
using static __RedirectIOMode_implementation______.__RedirectIOMode_implementation______;

namespace ArithmSimplify
{
  public class Program
  {
    
    /// <summary>
    /// Set by __InitModule__ so that later calls skip its body and the config entries are added
    /// only once.
    /// </summary>
    public static bool __initialized = false;
    
    public static void Main()
    {
      __InitModule__();
      PrintDemo();
      // Runs after PrintDemo, so both printed lines are produced before the module is finalized.
      PABCSystem_implementation______.PABCSystem_implementation______.__FinalizeModule__();
    }
    #pragma warning disable 1591
    
    /// <summary>
    /// These factory helpers wrap the constructors; Simplify1 uses them to build replacement nodes.
    /// </summary>
    public static Neg NegC(Expr ex)
    {
      return new Neg(ex);
    }
    
    public static Cons ConsC(double r)
    {
      return new Cons(r);
    }
    
    public static Add AddC(Expr ex1, Expr ex2)
    {
      return new Add(ex1, ex2);
    }
    
    public static Mult MultC(Expr ex1, Expr ex2)
    {
      return new Mult(ex1, ex2);
    }
    
    public static V VC(string name)
    {
      return new V(name);
    }
    
    /// <summary>
    /// Post-order traversal: both children are simplified first, so Simplify1 always sees already
    /// reduced operands. Nodes that are not Mult, Add or Neg, such as Cons and V, are returned
    /// unchanged.
    /// </summary>
    public static Expr Simplify(Expr e)
    {
      Mult mult = null;
      if (PABCSystem.PABCSystem.IsTest<Mult>(e, ref mult))
      {
        Expr f = null, s = null;
        mult.Deconstruct(ref f, ref s);
        return Simplify1(MultC(Simplify(f), Simplify(s)));
      }
      Add add = null;
      if (PABCSystem.PABCSystem.IsTest<Add>(e, ref add))
      {
        Expr f = null, s = null;
        add.Deconstruct(ref f, ref s);
        return Simplify1(AddC(Simplify(f), Simplify(s)));
      }
      Neg neg = null;
      if (PABCSystem.PABCSystem.IsTest<Neg>(e, ref neg))
      {
        Expr f = null;
        neg.Deconstruct(ref f);
        return Simplify1(NegC(Simplify(f)));
      }
      return e;
    }
    
    /// <summary>
    /// Rewrites only the root of e, using constants found in its direct children. Constants are
    /// kept on the right side, so the nested rules can fold (x op c1) op c2 into x op (c1 op c2).
    /// </summary>
    public static Expr Simplify1(Expr e)
    {
      Mult mult = null;
      if (PABCSystem.PABCSystem.IsTest<Mult>(e, ref mult))
      {
        Expr f = null, s = null;
        mult.Deconstruct(ref f, ref s);
        Cons leftCons = null, rightCons = null;
        double l = 0, r = 0;
        bool isLeftCons = PABCSystem.PABCSystem.IsTest<Cons>(f, ref leftCons);
        if (isLeftCons)
          leftCons.Deconstruct(ref l);
        bool isRightCons = PABCSystem.PABCSystem.IsTest<Cons>(s, ref rightCons);
        if (isRightCons)
          rightCons.Deconstruct(ref r);
        
        // Folding two constants is checked first, so 1 * 3 becomes 3 and not Simplify(3).
        if (isLeftCons && isRightCons)
          return ConsC(l * r);
        // Only a constant on the left is tested for 1 and 0; x * 1 and x * 0 stay as they are.
        if (isLeftCons && l == 1)
          return Simplify(s);
        if (isLeftCons && l == 0)
          return ConsC(0);
        // Moves the constant to the right, e.g. 3 * x becomes x * 3, without another rewrite pass.
        if (isLeftCons)
          return MultC(s, ConsC(l));
        
        Mult inner = null;
        // Here (x * 2) * 3 becomes x * 6.
        if (PABCSystem.PABCSystem.IsTest<Mult>(f, ref inner) && isRightCons)
        {
          Expr innerLeft = null, innerRight = null;
          inner.Deconstruct(ref innerLeft, ref innerRight);
          Cons innerCons = null;
          if (PABCSystem.PABCSystem.IsTest<Cons>(innerRight, ref innerCons))
          {
            double m = 0;
            innerCons.Deconstruct(ref m);
            return MultC(innerLeft, ConsC(m * r));
          }
        }
        return e;
      }
      
      Add add = null;
      if (PABCSystem.PABCSystem.IsTest<Add>(e, ref add))
      {
        Expr f = null, s = null;
        add.Deconstruct(ref f, ref s);
        Cons leftCons = null, rightCons = null;
        double l = 0, r = 0;
        bool isLeftCons = PABCSystem.PABCSystem.IsTest<Cons>(f, ref leftCons);
        if (isLeftCons)
          leftCons.Deconstruct(ref l);
        bool isRightCons = PABCSystem.PABCSystem.IsTest<Cons>(s, ref rightCons);
        if (isRightCons)
          rightCons.Deconstruct(ref r);
        
        // Zero is tested before folding, so 0 + 5 reaches Simplify(5) and still gives 5.
        if (isLeftCons && l == 0)
          return Simplify(s);
        if (isRightCons && r == 0)
          return Simplify(f);
        if (isLeftCons && isRightCons)
          return ConsC(l + r);
        // 1 + (x + 1) becomes (x + 1) + 1. The constants only merge when an enclosing Add is
        // simplified again, as happens in PrintDemo.
        if (isLeftCons)
          return AddC(s, ConsC(l));
        
        Add inner = null;
        if (PABCSystem.PABCSystem.IsTest<Add>(f, ref inner) && isRightCons)
        {
          Expr innerLeft = null, innerRight = null;
          inner.Deconstruct(ref innerLeft, ref innerRight);
          Cons innerCons = null;
          if (PABCSystem.PABCSystem.IsTest<Cons>(innerRight, ref innerCons))
          {
            double m = 0;
            innerCons.Deconstruct(ref m);
            // Here (x + 1) + 1 becomes x + 2.
            return AddC(innerLeft, ConsC(m + r));
          }
        }
        return e;
      }
      
      Neg neg = null;
      // Only the negation of a constant is folded, e.g. -(3) becomes -3. Any other Neg is returned
      // as is.
      if (PABCSystem.PABCSystem.IsTest<Neg>(e, ref neg))
      {
        Expr f = null;
        neg.Deconstruct(ref f);
        Cons cons = null;
        if (PABCSystem.PABCSystem.IsTest<Cons>(f, ref cons))
        {
          double s = 0;
          cons.Deconstruct(ref s);
          return ConsC(-s);
        }
      }
      return e;
    }
    
    /// <summary>
    /// No parentheses are written, so Mult(0, Add(2, a)) prints as "0 * 2 + a". A node of any other
    /// type yields an empty string.
    /// </summary>
    public static string Str(Expr e)
    {
      var result = "";
      Mult mult = null;
      Add add = null;
      Neg neg = null;
      Cons cons = null;
      V variable = null;
      if (PABCSystem.PABCSystem.IsTest<Mult>(e, ref mult))
      {
        Expr f = null, s = null;
        mult.Deconstruct(ref f, ref s);
        result = Str(f) + " * " + Str(s);
      }
      else if (PABCSystem.PABCSystem.IsTest<Add>(e, ref add))
      {
        Expr f = null, s = null;
        add.Deconstruct(ref f, ref s);
        result = Str(f) + " + " + Str(s);
      }
      else if (PABCSystem.PABCSystem.IsTest<Neg>(e, ref neg))
      {
        Expr f = null;
        neg.Deconstruct(ref f);
        result = "-" + Str(f);
      }
      else if (PABCSystem.PABCSystem.IsTest<Cons>(e, ref cons))
      {
        double f = 0;
        cons.Deconstruct(ref f);
        // double.ToString() uses the current culture, so any fractional constant gets that
        // culture's decimal separator.
        result = f.ToString();
      }
      else if (PABCSystem.PABCSystem.IsTest<V>(e, ref variable))
      {
        string name = "";
        variable.Deconstruct(ref name);
        result = name;
      }
      return result;
    }
    
    /// <summary>
    /// The tree reads 1 + (1*x + 1), then + 0*(2 + a), then + 2. Simplify turns 1*x into x and
    /// 0*(2+a) into 0, drops the + 0, and merges (x + 1) + 1 into x + 2. The outer + 2 then makes x
    /// + 4.
    /// </summary>
    public static void PrintDemo()
    {
      Expr e = AddC(ConsC(1), AddC(MultC(ConsC(1), VC("x")), ConsC(1)));
      e = AddC(e, MultC(ConsC(0), AddC(ConsC(2), VC("a"))));
      e = AddC(e, ConsC(2));
      PABCSystem_implementation______.PABCSystem_implementation______.Println<char>(Str(e));
      e = Simplify(e);
      PABCSystem_implementation______.PABCSystem_implementation______.Println<char>(Str(e));
    }
#pragma warning restore 1591
    
    /// <summary>
    /// The body runs only once. It sets the console flag and the locale entries before the runtime,
    /// extension and IO-redirect modules are initialized.
    /// </summary>
    public static void __InitModule__()
    {
      if (__initialized == false)
      {
        __initialized = true;
        PABCSystem.PABCSystem.IsConsoleApplication = true;
        PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
        PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
        PABCSystem_implementation______.PABCSystem_implementation______.__InitModule__();
        PABCExtensions_implementation______.PABCExtensions_implementation______.__InitModule__();
        __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.__InitModule__();
      }
    }
  }
}
