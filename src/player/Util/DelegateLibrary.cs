/*
 * Declares delegate types for a parameterless bool callback, a parameterless int callback and a
 * void callback that takes an int.
 */
namespace player.Util
{
  public class DelegateLibrary
  {
    public delegate bool BoolDelegateVoid();
    public delegate int IntDelegateVoid();
    public delegate void VoidDelegateInt(int parm);

    public DelegateLibrary()
    {
    }
  }
}
