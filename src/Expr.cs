/*
 * Arithmetic expressions as a tree of constants, named variables, negation, and binary sum and
 * product nodes whose children are further Expr nodes. Each node's parts sit in private fields set
 * only by its constructor. Deconstruct is the only way to read them: it writes the parts into the
 * caller's ref variables.
 */
namespace ArithmSimplify
{
  public abstract class Expr
  {
  }
  
  public class Cons : Expr
  {
    private double r;
    
    public Cons(double r)
    {
      this.r = r;
    }
    
    public void Deconstruct(ref double r)
    {
      r = this.r;
    }
  }
  
  public class V : Expr
  {
    private string name;
    
    public V(string name)
    {
      this.name = name;
    }
    
    public void Deconstruct(ref string name)
    {
      name = this.name;
    }
  }
  
  public class Neg : Expr
  {
    private Expr ex;
    
    public Neg(Expr ex)
    {
      this.ex = ex;
    }
    
    public void Deconstruct(ref Expr ex)
    {
      ex = this.ex;
    }
  }
  
  public class Add : Expr
  {
    private Expr ex1, ex2;
    
    public Add(Expr ex1, Expr ex2)
    {
      this.ex1 = ex1;
      this.ex2 = ex2;
    }
    
    /// <summary>
    /// Operands come back in constructor order, so the left and right children stay distinct.
    /// </summary>
    public void Deconstruct(ref Expr ex1, ref Expr ex2)
    {
      ex1 = this.ex1;
      ex2 = this.ex2;
    }
  }
  
  public class Mult : Expr
  {
    private Expr ex1, ex2;
    
    public Mult(Expr ex1, Expr ex2)
    {
      this.ex1 = ex1;
      this.ex2 = ex2;
    }
    
    public void Deconstruct(ref Expr ex1, ref Expr ex2)
    {
      ex1 = this.ex1;
      ex2 = this.ex2;
    }
  }
}
