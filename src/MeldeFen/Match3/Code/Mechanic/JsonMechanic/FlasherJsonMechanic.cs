/*
 * When the Flasher mechanic is removed, every token on the board has its Flasher value reset to
 * zero.
 */
namespace MeldeFen.Match3.Code.Mechanic.JsonMechanic
{
    public class FlasherJsonMechanic : MeldeFen.Match3.Code.Json.JsonMechanic
    {
        public override void OnRemove()
        {
            foreach (var token in M3Core.Instance.tokens.Values)
            {
                token["Flasher"] = 0;
            }
        }
    }
}
