/*
 * Reflection helpers that test how types relate and find objects through static members.
 * IsBaseType walks the BaseType chain, and IsDerived and EnumMember build on it; IsDisposable
 * decides whether a type is disposable, and IsHasDisposable and HasDisposable apply it to a type's
 * instance fields. FindInstance and GetInstance search an assembly's types for a static field, or
 * a parameterless static method, of an exact type, returning the first non-null value and printing
 * errors and returning null on failure.
 */
using System;
using System.Collections;

namespace crisp
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// 型情報ヘルパー
  /// </summary>
  //-------------------------------------------------------------------------------
  public class CSTypeHelper
  {
    /// <summary>
    /// ベースのテスト
    /// </summary>
    /// <param name="type"></param>
    /// <param name="base_type"></param>
    /// <returns></returns>
    public static bool IsBaseType(Type type, Type base_type)
    {
      // Compares each ancestor by identity, one recursion per level, so a type is not its own base
      // and interfaces never match: IsBaseType(typeof(Button), typeof(Control)) passes through
      // ButtonBase and returns true, while IsBaseType(typeof(Control), typeof(Control)) returns
      // false.
      if (type.BaseType!=null)
      {
        // 直接型ならtrue
        if (type.BaseType==base_type)
          return true;
        
        // 間接的でもtrue
        if (IsBaseType(type.BaseType, base_type))
          return true;
      }
      return false;
    }

    /// <summary>
    /// 是（自分含む）
    /// </summary>
    /// <param name="type"></param>
    /// <param name="base_type"></param>
    /// <returns></returns>
    public static bool IsDerived(Type type, Type base_type)
    {
      // 自分自信
      if (type == base_type)
        return true;

      // 基本型
      return IsBaseType(type, base_type);
    }

    /// <summary>
    /// disposable継承型か
    /// </summary>
    public static bool IsDisposable(Type type)
    {
      // ベースクラスを最初に調べる
      if (type.BaseType != null)
      {
        // ベースクラスがDisposableならDisposeメソッドの有無で判定
        if (IsDisposable(type.BaseType))
        {
          // When the base class is disposable, a public Dispose method or the inherited interface,
          // which an explicit implementation leaves as the only sign, makes the type disposable.
          if (type.GetMethod("Dispose")==null && !typeof(System.IDisposable).IsAssignableFrom(type))
            return false;
          // Reached when the base is disposable and this type has a public Dispose method or is
          // assignable to IDisposable.
          return true;
        }
      }
      
      // 直pubで継承している場合
      {
        // Reached when there is no base or the base is not disposable. GetInterfaces lists every
        // interface the type implements, including those other interfaces extend, so an interface
        // type that extends IDisposable is found here.
        Type[] types = type.GetInterfaces();
        foreach (Type t in types)
        {
          if (t==typeof(System.IDisposable) || 
              t.IsSubclassOf(typeof(System.IDisposable)))
            return true;
        }        
      }
      return false;
    }
    
    /// <summary>
    /// Disposableなメンバーがあるか
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static bool IsHasDisposable(Type type)
    {
      // Instance fields of any access; without DeclaredOnly this still omits private fields
      // declared on base classes.
      System.Reflection.FieldInfo[] fis = type.GetFields(System.Reflection.BindingFlags.Public | 
                                                          System.Reflection.BindingFlags.NonPublic |
                                                          System.Reflection.BindingFlags.Instance);
      
      // True at the first field whose declared type is disposable; a field declared as object that
      // holds a disposable value does not count.
      foreach(System.Reflection.FieldInfo fi in fis)
      {
        // find
        if (IsDisposable(fi.FieldType))
          return true;
      }
      return false;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// 型指定でスタティック変数のインスタンスを検索
    /// </summary>
    /// <param name="asm"></param>
    /// <param name="type"></param>
    //-------------------------------------------------------------------------------
    public static object FindInstance(System.Reflection.Assembly asm, Type type)
    {
      if (null==asm || null==type)
        return null;

      Type[] types = asm.GetTypes();
      try
      {
        foreach (var t in types)
        {
          // Types are searched in the order GetTypes returns them. Within one type only the first
          // matching field is read, even if it holds null, and a null moves the search on to the
          // next type.
          object obj = FindInstance(t, type);
          if (null != obj)
            return obj;
        }
      }
      catch (Exception e)
      {
        CSConsole.WriteLine(e.ToString());
        return null;
      }

      return null;
    }

    public static object FindInstance(Type target, Type type)
    {
      if (null==target || null==type)
        return null;

      System.Reflection.FieldInfo[] fis = null;
      try
      {
        // Static fields of any access declared on target; without FlattenHierarchy, statics of
        // base classes are not included.
        fis = target.GetFields(System.Reflection.BindingFlags.Static | 
                               System.Reflection.BindingFlags.NonPublic |
                               System.Reflection.BindingFlags.Public);
        
        foreach(var fi in fis)
        {
          // 型が一致したらOK
          if (fi.FieldType != type)
            continue;

          // Only an exact type match counts, so a field declared as a base class or interface of
          // type is skipped; for a static field GetValue ignores its argument.
          return fi.GetValue(target);
        }
      }
      catch (Exception e)
      {
        CSConsole.WriteLine(e.ToString());
        return null;
      }
      return null;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// スタティックメソッドからインスタンス取得
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    //-------------------------------------------------------------------------------
    public static object GetInstance(System.Reflection.Assembly asm, Type type)
    {
      if(asm==null || type==null)
        return null;

      Type[] types = asm.GetTypes();
      try
      {
        foreach(var t in types)
        {
          // Each matching method is run, so its side effects happen even when it returns null and
          // the search moves on to the next type.
          object obj = GetInstance(t, type);
          if(obj != null)
            return obj;
        }
      }
      catch(Exception e)
      {
        CSConsole.WriteLine(e.ToString());
        return null;
      }

      return null;
    }

    public static object GetInstance(Type target, Type type)
    {
      if (target == null || type == null)
        return null;

      try
      {
        System.Reflection.MethodInfo[] mis = target.GetMethods(System.Reflection.BindingFlags.Static | 
                                                               System.Reflection.BindingFlags.NonPublic |
                                                               System.Reflection.BindingFlags.Public);
        
        foreach(var mi in mis)
        {
          // A method returning a subclass of type does not match, and one with parameters is
          // skipped because Invoke passes no arguments.
          if (mi.ReturnType != type || mi.GetParameters().Length != 0)
            continue;

          // Invokes the first parameterless static method whose return type matches.
          return mi.Invoke(null, null);
        }
      }
      catch(Exception e)
      {
        CSConsole.WriteLine(e.ToString());
        return null;
      }
      return null;
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// 指定型のメンバーをすべて列挙
    /// </summary>
    /// <param name="type"></param>
    /// <param name="target"></param>
    /// <returns></returns>
    //-------------------------------------------------------------------------------
    public static Type[] EnumMember(Type type, Type target )
    {
      // Lists the declared type of each instance field whose type is target or derives from it,
      // one entry per field: a form with two Button fields and target Control yields Button twice.
      ArrayList ar = new ArrayList();

      System.Reflection.FieldInfo[] fis = type.GetFields(System.Reflection.BindingFlags.Public | 
                                                         System.Reflection.BindingFlags.NonPublic |
                                                         System.Reflection.BindingFlags.Instance ); 

      foreach(System.Reflection.FieldInfo fi in fis)
      {
        // find
        // 直接型だったら
        if (IsDerived(fi.FieldType, target))
        {
          ar.Add(fi.FieldType);
        }
      }
      return (Type[])ar.ToArray(typeof(Type));
    }

    //-------------------------------------------------------------------------------
    /// <summary>
    /// disposableなメンバーをすべて列挙
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    //-------------------------------------------------------------------------------
    public static Type[] HasDisposable(Type type)
    {
      // Like EnumMember but filtered by IsDisposable; it returns field types, not names or values.
      ArrayList ar = new ArrayList();
      System.Reflection.FieldInfo[] fis = type.GetFields(System.Reflection.BindingFlags.Public | 
                                                         System.Reflection.BindingFlags.NonPublic |
                                                         System.Reflection.BindingFlags.Instance ); 
      
      foreach(System.Reflection.FieldInfo fi in fis)
      {
        // find
        if (IsDisposable(fi.FieldType))
          ar.Add(fi.FieldType);
      }
      return (Type[])ar.ToArray(typeof(Type));
    }
  }
}
