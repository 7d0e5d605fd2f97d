/*
 * The global stamina tank starts full at 50 of 50 and reports every change as its old and new
 * values.
 */
using System;

public class StaminaManager
{
    public static StaminaManager Instance { get; private set; } = new StaminaManager();

    public event Action<int, int> StaminaChanged;

    public int Stamina { get; private set; } = 50;

    public int MaxStamina { get; private set; } = 50;

    public bool IsFull
    {
        // Uses >= because rewards may push stamina past the maximum.
        get { return this.Stamina >= this.MaxStamina; }
    }

    /// <summary>
    /// Rewards may fill the tank past its maximum.
    /// </summary>
    public void AddStamina(int amount)
    {
        int oldValue = this.Stamina;
        // The value is not clamped at either end: adding -13 to 50 gives 37.
        this.Stamina += amount;
        if (this.StaminaChanged != null)
        {
            this.StaminaChanged(oldValue, this.Stamina);
        }
    }
}
