/*
 * Tunes how a vehicle handles by changing the values of its inherited helpers. When the object
 * tagged "Player" wakes, it reads the stored "CurTruck" number and raises gripHelperStrength by a
 * bonus for the best wheel upgrade key saved for that truck. The overridden helpers then turn
 * lateral slip into three effects: a vertical centre-of-gravity shift, a corrective yaw torque,
 * and grip values pushed to every wheel. ResetParameters reuses two of these helpers with zero
 * slip and zero strength, so it zeroes the shift and the wheel grip without any separate reset
 * code.
 */
using UnityEngine;

public class Arcader : Modifier
{
    /// <summary>
    /// Awake runs once per instance, so the bonus is added to whatever gripHelperStrength holds at
    /// that point, such as an Inspector value. Objects not tagged "Player" keep that base value
    /// unchanged.
    /// </summary>
    void Awake()
    {
        if (gameObject.tag == "Player")
        {
            //Imputs Wheels Boost
            if (PlayerPrefs.GetInt("CurTruck") == 1)
            {
                // The checks go from the highest tier down, and else-if stops at the first key
                // found, so only one bonus applies per truck. For example, with both "Wheels0301"
                // and "Wheels0501" saved, only +10 is added, not +16. HasKey tests only whether
                // the key exists, so its stored value plays no part.
                if (PlayerPrefs.HasKey("Wheels0501"))
                {
                    // The bonus grows by 2 per tier, from +2 for tier 01 to +10 for tier 05. It
                    // scales gripVelo linearly in GripHelper.
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0401"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0301"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0201"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0101"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            // Each block reads "CurTruck" again. If the key is missing, GetInt returns 0, so no
            // block matches and no bonus is added; numbers outside 1 to 12 add nothing either.
            if (PlayerPrefs.GetInt("CurTruck") == 2)
            {
                if (PlayerPrefs.HasKey("Wheels0502"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0402"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0302"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0202"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0102"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 3)
            {
                if (PlayerPrefs.HasKey("Wheels0503"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0403"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0303"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0203"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0103"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 4)
            {
                if (PlayerPrefs.HasKey("Wheels0504"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0404"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0304"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0204"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0104"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 5)
            {
                if (PlayerPrefs.HasKey("Wheels0505"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0405"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0305"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0205"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0105"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 6)
            {
                if (PlayerPrefs.HasKey("Wheels0506"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0406"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0306"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0206"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0106"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 7)
            {
                if (PlayerPrefs.HasKey("Wheels0507"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0407"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0307"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0207"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0107"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 8)
            {
                if (PlayerPrefs.HasKey("Wheels0508"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0408"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0308"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0208"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0108"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 9)
            {
                if (PlayerPrefs.HasKey("Wheels0509"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0409"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0309"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0209"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels0109"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            // The keys are built by plain concatenation even for two-digit truck numbers, so truck
            // 10's top tier is "Wheels05010" rather than a zero-padded form. Saved keys must use
            // exactly this spelling for the bonus to apply.
            if (PlayerPrefs.GetInt("CurTruck") == 10)
            {
                if (PlayerPrefs.HasKey("Wheels05010"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels04010"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels03010"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels02010"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels01010"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 11)
            {
                if (PlayerPrefs.HasKey("Wheels05011"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels04011"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels03011"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels02011"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels01011"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
            if (PlayerPrefs.GetInt("CurTruck") == 12)
            {
                if (PlayerPrefs.HasKey("Wheels05012"))
                {
                    gripHelperStrength += 10.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels04012"))
                {
                    gripHelperStrength += 8.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels03012"))
                {
                    gripHelperStrength += 6.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels02012"))
                {
                    gripHelperStrength += 4.0F;
                }
                else if (PlayerPrefs.HasKey("Wheels01012"))
                {
                    gripHelperStrength += 2.0F;
                }
            }
        }
    }

    /// <summary>
    /// Clamp01 caps the slip at 1, so the shift peaks at 0.35 × strength × COGHelperStrength. For
    /// example, slip 0.5, strength 1 and COGHelperStrength 2 give 0.5 × 0.35 × 1 × 2 = 0.35. The
    /// value is applied through SetCOGYPosition before it is returned, so the caller gets a shift
    /// that is already in effect.
    /// </summary>
    protected override void COGHelper(out float COGYShift, float absLateralSlip, float strength)
    {
        COGYShift = Mathf.Clamp01(absLateralSlip) * .35F * strength * COGHelperStrength;
        SetCOGYPosition(COGYShift);
    }

    protected override void TorqueHelper(out float torque, float absLateralSlip, float lateralSlip, float strength)
    {
        // The torque is computed for any slip but only applied past a slip of 1. Below that,
        // (absLateralSlip - 1) is negative, so the returned value has the opposite sign. Example:
        // slip +1.2, strength 1 and torqueHelperStrength 1 give 0.2 × 1 × 10000 = 2000.
        torque = (absLateralSlip - 1) * Mathf.Sign(lateralSlip) * 10000 * strength * torqueHelperStrength;
        // The torque is applied about the body's local negative up axis, so its sign decides which
        // way the corrective yaw turns.
        if (absLateralSlip > 1) body.AddRelativeTorque(-Vector3.up * torque);
    }

    protected override void GripHelper(out float gripSlip, out float gripVelo, float absLateralSlip, float strength)
    {
        // Out parameters must be assigned before returning. Setting both here means they come back
        // as 0 when allWheels is empty and the loop never runs.
        gripSlip = gripVelo = 0;

        // The same gripSlip and gripVelo are written to every wheel, because neither depends on
        // the wheel. The out values therefore equal what each wheel received.
        foreach (var wheel in axles.allWheels)
        {
            gripSlip = Mathf.Clamp01(absLateralSlip) * strength;
            wheel.gripSlip = gripSlip;

            // gripVelo goes negative when veloKmh is below minVelocity. Example: 100 km/h,
            // minVelocity 20, strength 1 and gripHelperStrength 10 give 80 × 0.0015 × 1 × 10 =
            // 1.2.
            gripVelo = (veloKmh - minVelocity) * .0015F * strength * gripHelperStrength;
            wheel.gripVelo = gripVelo;
        }
    }

    /// <summary>
    /// Passing zero slip and zero strength makes COGYShift 0 and calls SetCOGYPosition(0). It also
    /// makes gripSlip and gripVelo 0 on every wheel, because the zero strength cancels the speed
    /// term. The inherited fields COGYShift, gripSlip and gripVelo receive these zeros through the
    /// out arguments.
    /// </summary>
    protected override void ResetParameters()
    {
        // Each helper is skipped when its guard reference is null, leaving that part unreset.
        if (carDynamics != null) COGHelper(out COGYShift, 0, 0);
        if (axles.allWheels != null) GripHelper(out gripSlip, out gripVelo, 0, 0);
    }
}
