/*
 * Adds nothing to Effectmanager and competes for the same instance slot.
 */
using UnityEngine;

public class WeaponEffectManager: Effectmanager
{    
}
