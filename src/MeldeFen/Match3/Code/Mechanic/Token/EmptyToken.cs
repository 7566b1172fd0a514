/*
 * Token type that adds nothing to AbstractToken; everything is inherited.
 */
using MeldeFen.Match3.Code.Token;

namespace MeldeFen.Match3.Code.Mechanic.Token {
  public class EmptyToken : AbstractToken {
  }
}
