using System;

/// <summary>
/// This is how you describe how your floating point value
/// changes its value over time
/// </summary>
[Serializable]
public enum ValueProgression
{
    /// <summary>
    /// Only Constant is numbered, so Random is 1, Eased 2 and EasedCustom 3.
    /// </summary>
    Constant = 0,
    Random,
    Eased,
    EasedCustom
}
