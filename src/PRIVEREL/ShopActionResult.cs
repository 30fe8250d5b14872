/*
 * Generic shop result: a typed code, a success flag defaulting to true, and an empty default
 * message.
 */
using UnityEngine;

namespace PRIVEREL {
  public abstract class ShopActionResult< T > {
    public T      code;
    public bool   isSuccess = true;
    public string message   = string.Empty;

    protected ShopActionResult() { 
    }
  }
} // namespace PRIVEREL
