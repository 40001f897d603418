/*
 * Lets methods be marked with CSStaticInitializerAttribute so that __static_initialize calls each
 * of them. The scan covers the types of the executing assembly, the one holding this code, and
 * their public methods, inherited ones included. Each marked method is invoked with no target and
 * no arguments, so only parameterless static methods succeed; an exception from one is ignored and
 * the scan goes on.
 */
using System;
using System.Reflection;

namespace crisp
{
  //-------------------------------------------------------------------------------
  /// <summary>
  /// 静的コンストラクタ
  /// 属性を付与した関数が静的コンストラクタとします
  /// 静的Initializerクラスで初期化
  /// 
  /// public static void __static_init()
  /// { 
  ///   /// XXXXXXX
  /// }
  /// 
  /// </summary>
  //-------------------------------------------------------------------------------
  [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = true)]
  public class CSStaticInitializerAttribute : System.Attribute
  {
    /* constructor destructor */
    ///<summary>
    ///静的初期化
    ///</summary>
    public CSStaticInitializerAttribute() { }
  }

  //-------------------------------------------------------------------------------
  /// <summary>
  /// 静的initialize
  /// CSStaticInitializerAttributeが付与された関数を呼びまくるです
  /// </summary>
  //-------------------------------------------------------------------------------
  public static class CSStaticInitializer
  {
    public static void __static_initialize()
    {
      System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
      // GetTypes gives null when the types cannot be read at all; the loop then throws, the outer
      // catch swallows it, and nothing is invoked.
      Type[] types = CSAssembly.GetTypes(asm);
      try
      {
        // A null entry from a partial type load is passed over.
        foreach (Type type in types)
        {
          if (null == type)
            continue;

          MethodInfo[] mis = type.GetMethods();
          foreach (MethodInfo mi in mis)
          {
            // With Inherited = true on the attribute, this lookup also finds the mark on an
            // override whose base method carries it.
            CSStaticInitializerAttribute attr = System.Attribute.GetCustomAttribute(mi, typeof(CSStaticInitializerAttribute)) as CSStaticInitializerAttribute;
            if (null == attr)
              continue;

            try
            {
              mi.Invoke(null, null);
            }
            catch
            {
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
  }
}
