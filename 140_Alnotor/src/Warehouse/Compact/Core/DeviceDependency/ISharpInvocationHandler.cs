/*
 * Mirrors Java's InvocationHandler.invoke signature: proxy, reflected method and arguments in,
 * Java object out.
 */
using System;


namespace Alnotor.Warehouse.Compact.Core.DeviceDependency
{
  public interface ISharpInvocationHandler
  {
    Java.Lang.Object Invoke(Java.Lang.Object proxy, Java.Lang.Reflect.Method method, Java.Lang.Object[] args);    
  }
}
