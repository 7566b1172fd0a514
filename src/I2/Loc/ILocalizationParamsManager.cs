/*
 * Resolves a parameter name to its string value.
 */
namespace I2.Loc
{
    using UnityEngine;

    public interface ILocalizationParamsManager
    {
        string  GetParameterValue ( string Param );
    }
}
