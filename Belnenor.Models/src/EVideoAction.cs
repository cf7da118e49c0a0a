/*
 * Video actions numbered 0 to 5, from Leave to Finish.
 */
namespace Belnenor.Models
{
  public enum EVideoAction
  {
    Leave,
    Play,
    Pause,
    MoveForwardCommand,
    MoveBackwardsCommand,
    Finish
  }
}
