/*
 * Keeps one summed damage offset for each of three heroes, ten mercenaries and six abilities, each
 * held in its own DamageModifier. The add methods write a keyed entry into the chosen slots and
 * rebuild each slot's sum straight away. For heroes and mercenaries, they then ask the matching
 * object under GameController.instance to refresh its own modifier. Entries flagged volatile are
 * remembered per slot, and prestige strips exactly those from all nineteen slots while keeping the
 * rest. Readers fetch a hero or mercenary sum through getDamageModifier by a flat reference
 * number.
 */
using System.Collections.Generic;

/// <summary>
/// All slots are public fields, so other code can read value or edit modifiers directly. Such
/// direct edits skip the sum rebuild and volatile tracking that the add methods perform, and value
/// stays stale until recalculateDamage or prestige runs on that slot.
/// </summary>
public class DamageCalculator{


    /// <summary>
    /// Hero slots: hero1 to hero3 pair with GameController.instance.characters indices 0 to 2 in
    /// the add methods, and with references 0 to 2 in getDamageModifier.
    /// </summary>
    public DamageModifier hero1;
    public DamageModifier hero2;
    public DamageModifier hero3;

    /// <summary>
    /// Mercenary slots: merc1 to merc10 pair with mercenaryControl.mercenaries indices 0 to 9 when
    /// refreshed, and with references 4 to 13 in getDamageModifier.
    /// </summary>
    public DamageModifier merc1;
    public DamageModifier merc2;
    public DamageModifier merc3;
    public DamageModifier merc4;
    public DamageModifier merc5;
    public DamageModifier merc6;
    public DamageModifier merc7;
    public DamageModifier merc8;
    public DamageModifier merc9;
    public DamageModifier merc10;

    /// <summary>
    /// Ability slots: changes to them rebuild the slot sum but trigger no character or mercenary
    /// refresh.
    /// </summary>
    public DamageModifier abi1;
    public DamageModifier abi2;
    public DamageModifier abi3;
    public DamageModifier abi4;
    public DamageModifier abi5;
    public DamageModifier abi6;

    /// <summary>
    /// Each slot gets its own DamageModifier, so entries, volatile ids and sums are never shared
    /// between units. Every slot starts empty with a sum of 0.
    /// </summary>
    public DamageCalculator() {
        hero1 = new DamageModifier();
        hero2 = new DamageModifier();
        hero3 = new DamageModifier();

        merc1 = new DamageModifier();
        merc2 = new DamageModifier();
        merc3 = new DamageModifier();
        merc4 = new DamageModifier();
        merc5 = new DamageModifier();
        merc6 = new DamageModifier();
        merc7 = new DamageModifier();
        merc8 = new DamageModifier();
        merc9 = new DamageModifier();
        merc10 = new DamageModifier();

        abi1 = new DamageModifier();
        abi2 = new DamageModifier();
        abi3 = new DamageModifier();
        abi4 = new DamageModifier();
        abi5 = new DamageModifier();
        abi6 = new DamageModifier();

    }

    public void debug() {

        hero1.debug();
    }

    /// <summary>
    /// Applies DamageModifier.prestige to all nineteen slots in turn, so afterwards each slot holds
    /// only non-volatile entries and a sum rebuilt from them. It does not call the character or
    /// mercenary refresh that the add methods call.
    /// </summary>
    public void prestige() {
        hero1.prestige();
        hero2.prestige();
        hero3.prestige();

        merc1.prestige();
        merc2.prestige();
        merc3.prestige();
        merc4.prestige();
        merc5.prestige();
        merc6.prestige();
        merc7.prestige();
        merc8.prestige();
        merc9.prestige();
        merc10.prestige();

        abi1.prestige();
        abi2.prestige();
        abi3.prestige();
        abi4.prestige();
        abi5.prestige();
        abi6.prestige();
    }

    /// <summary>
    /// This maps a flat reference number to a unit's summed offset. References 0 to 2 are heroes 1
    /// to 3, and references 4 to 13 are mercenaries 1 to 10. Every other number returns 0, which
    /// reads the same as a unit with no bonuses.
    /// </summary>
    public float getDamageModifier(int reference) {
        debug();
        if (reference == 0) {
            return hero1.value;
        }
        if (reference == 1) {
            return hero2.value;
        }
        if (reference == 2) {
            return hero3.value;
        }
        if (reference == 4) {
            return merc1.value;
        }
        if (reference == 5) {
            return merc2.value;
        }
        if (reference == 6) {
            return merc3.value;
        }
        if (reference == 7) {
            return merc4.value;
        }
        if (reference == 8) {
            return merc5.value;
        }
        if (reference == 9) {
            return merc6.value;
        }
        if (reference == 10) {
            return merc7.value;
        }
        if (reference == 11) {
            return merc8.value;
        }
        if (reference == 12) {
            return merc9.value;
        }
        if (reference == 13) {
            return merc10.value;
        }
        return 0;
    }

    /// <summary>
    /// Applies one keyed entry to any mix of the nineteen slots, chosen by the nineteen flags in
    /// field order. Slots run in a fixed order (heroes, then mercenaries, then abilities), and each
    /// chosen slot is handled on its own. After additive calls, the same id may therefore hold
    /// different totals in different slots. id must not be null, since the dictionary lookups throw
    /// on a null key.
    /// </summary>
    public void addGeneralModifier(string id, bool _hero1, bool _hero2, bool _hero3, bool _merc1, bool _merc2, bool _merc3, bool _merc4, bool _merc5, bool _merc6, bool _merc7, bool _merc8, bool _merc9, bool _merc10, bool _abi1, bool _abi2, bool _abi3, bool _abi4, bool _abi5, bool _abi6, float value, bool isAdditive = false, bool isVolatile = true) {
        // The entry stores value minus 100, so a call with 100 adds nothing to the sum. For
        // example, 150 stores 50 and 80 stores -20. This shifted value also goes into any chosen
        // ability slot in this method.
        value -= 100;
        if (_hero1) {
            // An existing id is either accumulated or overwritten, while a new id is added with
            // the shifted value however isAdditive is set. The ContainsKey check keeps Add from
            // throwing on a duplicate key.
            if (hero1.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    // Additive example: an entry at 50 and a call with 130 gives 50 + 30 = 80,
                    // where the non-additive branch would leave 30.
                    hero1.modifiers[id] += value;
                } else {
                    hero1.modifiers[id] = value;

                }

            } else {
                hero1.modifiers.Add(id, value);

            }
            // The sum is rebuilt before the character refresh below, so value is already current
            // when that refresh runs.
            hero1.recalculateDamage();
            // Marking is one-way: once an id is in volatileStrings it stays there until prestige,
            // even if a later call passes isVolatile false. The Contains check keeps each id
            // listed once.
            if (isVolatile) {
                if (!hero1.volatileStrings.Contains(id)) {
                    hero1.volatileStrings.Add(id);

                }
            }
            // hero1 pairs with characters index 0; hero2 and hero3 use indices 1 and 2 below.
            GameController.instance.characters[0].recalculateDamageModifier();
        }
        if (_hero2) {
            if (hero2.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    hero2.modifiers[id] += value;
                } else {
                    hero2.modifiers[id] = value;

                }

            } else {
                hero2.modifiers.Add(id, value);

            }
            hero2.recalculateDamage();
            if (isVolatile) {
                if (!hero2.volatileStrings.Contains(id)) {
                    hero2.volatileStrings.Add(id);

                }
            }
            GameController.instance.characters[1].recalculateDamageModifier();
        }
        if (_hero3) {
            if (hero3.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    hero3.modifiers[id] += value;
                } else {
                    hero3.modifiers[id] = value;

                }

            } else {
                hero3.modifiers.Add(id, value);

            }
            hero3.recalculateDamage();
            if (isVolatile) {
                if (!hero3.volatileStrings.Contains(id)) {
                    hero3.volatileStrings.Add(id);

                }
            }
            GameController.instance.characters[2].recalculateDamageModifier();
        }
        // Mercenary blocks follow the hero pattern, with merc1 to merc10 refreshed through the
        // Mercenary component on mercenaries indices 0 to 9.
        if (_merc1) {
            if (merc1.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc1.modifiers[id] += value;
                } else {
                    merc1.modifiers[id] = value;

                }

            } else {
                merc1.modifiers.Add(id, value);

            }
            merc1.recalculateDamage();
            if (isVolatile) {
                if (!merc1.volatileStrings.Contains(id)) {
                    merc1.volatileStrings.Add(id);

                }
            }
            // GetComponent<Mercenary>() yields null when that object carries no Mercenary
            // component, and the refresh call on it would then throw.
            GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc2) {
            if (merc2.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc2.modifiers[id] += value;
                } else {
                    merc2.modifiers[id] = value;

                }

            } else {
                merc2.modifiers.Add(id, value);

            }
            merc2.recalculateDamage();
            if (isVolatile) {
                if (!merc2.volatileStrings.Contains(id)) {
                    merc2.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[1].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc3) {
            if (merc3.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc3.modifiers[id] += value;
                } else {
                    merc3.modifiers[id] = value;

                }

            } else {
                merc3.modifiers.Add(id, value);

            }
            merc3.recalculateDamage();
            if (isVolatile) {
                if (!merc3.volatileStrings.Contains(id)) {
                    merc3.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[2].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc4) {
            if (merc4.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc4.modifiers[id] += value;
                } else {
                    merc4.modifiers[id] = value;

                }

            } else {
                merc4.modifiers.Add(id, value);

            }
            merc4.recalculateDamage();
            if (isVolatile) {
                if (!merc4.volatileStrings.Contains(id)) {
                    merc4.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[3].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc5) {
            if (merc5.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc5.modifiers[id] += value;
                } else {
                    merc5.modifiers[id] = value;

                }

            } else {
                merc5.modifiers.Add(id, value);

            }
            merc5.recalculateDamage();
            if (isVolatile) {
                if (!merc5.volatileStrings.Contains(id)) {
                    merc5.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[4].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc6) {
            if (merc6.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc6.modifiers[id] += value;
                } else {
                    merc6.modifiers[id] = value;

                }

            } else {
                merc6.modifiers.Add(id, value);

            }
            merc6.recalculateDamage();
            if (isVolatile) {
                if (!merc6.volatileStrings.Contains(id)) {
                    merc6.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[5].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc7) {
            if (merc7.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc7.modifiers[id] += value;
                } else {
                    merc7.modifiers[id] = value;

                }

            } else {
                merc7.modifiers.Add(id, value);

            }
            merc7.recalculateDamage();
            if (isVolatile) {
                if (!merc7.volatileStrings.Contains(id)) {
                    merc7.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[6].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc8) {
            if (merc8.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc8.modifiers[id] += value;
                } else {
                    merc8.modifiers[id] = value;

                }

            } else {
                merc8.modifiers.Add(id, value);

            }
            merc8.recalculateDamage();
            if (isVolatile) {
                if (!merc8.volatileStrings.Contains(id)) {
                    merc8.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[7].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc9) {
            if (merc9.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc9.modifiers[id] += value;
                } else {
                    merc9.modifiers[id] = value;

                }

            } else {
                merc9.modifiers.Add(id, value);

            }
            merc9.recalculateDamage();
            if (isVolatile) {
                if (!merc9.volatileStrings.Contains(id)) {
                    merc9.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[8].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc10) {
            if (merc10.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc10.modifiers[id] += value;
                } else {
                    merc10.modifiers[id] = value;

                }

            } else {
                merc10.modifiers.Add(id, value);

            }
            merc10.recalculateDamage();
            if (isVolatile) {
                if (!merc10.volatileStrings.Contains(id)) {
                    merc10.volatileStrings.Add(id);
                }

            }
            GameController.instance.mercenaryControl.mercenaries[9].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        // Ability blocks mark the id volatile before rebuilding the sum, the reverse of the hero
        // and mercenary order. The order makes no difference to the result because volatility does
        // not enter the sum. No refresh call follows.
        if (_abi1) {
            if (abi1.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi1.modifiers[id] += value;
                } else {
                    abi1.modifiers[id] = value;

                }

            } else {
                abi1.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi1.volatileStrings.Contains(id)) {
                    abi1.volatileStrings.Add(id);

                }
            }
            abi1.recalculateDamage();
        }
        if (_abi2) {
            if (abi2.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi2.modifiers[id] += value;
                } else {
                    abi2.modifiers[id] = value;

                }

            } else {
                abi2.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi2.volatileStrings.Contains(id)) {
                    abi2.volatileStrings.Add(id);

                }
            }
            abi2.recalculateDamage();
        }
        if (_abi3) {
            if (abi3.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi3.modifiers[id] += value;
                } else {
                    abi3.modifiers[id] = value;

                }

            } else {
                abi3.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi3.volatileStrings.Contains(id)) {
                    abi3.volatileStrings.Add(id);

                }
            }
            abi3.recalculateDamage();
        }
        if (_abi4) {
            if (abi4.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi4.modifiers[id] += value;
                } else {
                    abi4.modifiers[id] = value;

                }

            } else {
                abi4.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi4.volatileStrings.Contains(id)) {
                    abi4.volatileStrings.Add(id);

                }
            }
            abi4.recalculateDamage();
        }
        if (_abi5) {
            if (abi5.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi5.modifiers[id] += value;
                } else {
                    abi5.modifiers[id] = value;

                }

            } else {
                abi5.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi5.volatileStrings.Contains(id)) {
                    abi5.volatileStrings.Add(id);

                }
            }
            abi5.recalculateDamage();
        }
        if (_abi6) {
            if (abi6.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi6.modifiers[id] += value;
                } else {
                    abi6.modifiers[id] = value;

                }

            } else {
                abi6.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi6.volatileStrings.Contains(id)) {
                    abi6.volatileStrings.Add(id);

                }
            }
            abi6.recalculateDamage();
        }
    }

    /// <summary>
    /// Performs the same steps as the hero part of addGeneralModifier, with the same minus-100
    /// shift, for callers that only touch heroes.
    /// </summary>
    public void addHeroModifier(string id, bool _hero1, bool _hero2, bool _hero3, float value, bool isAdditive = false, bool isVolatile = true) {
        // A call with 200 stores 100 on each chosen hero. With isAdditive false, repeating the
        // call with the same id still leaves 100, not 200.
        value -= 100;
        if (_hero1) {
            if (hero1.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    hero1.modifiers[id] += value;
                } else {
                    hero1.modifiers[id] = value;

                }

            } else {
                hero1.modifiers.Add(id, value);

            }
            hero1.recalculateDamage();
            if (isVolatile) {
                if (!hero1.volatileStrings.Contains(id)) {
                    hero1.volatileStrings.Add(id);

                }
            }
            GameController.instance.characters[0].recalculateDamageModifier();
        }
        if (_hero2) {
            if (hero2.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    hero2.modifiers[id] += value;
                } else {
                    hero2.modifiers[id] = value;

                }

            } else {
                hero2.modifiers.Add(id, value);

            }
            hero2.recalculateDamage();
            if (isVolatile) {
                if (!hero2.volatileStrings.Contains(id)) {
                    hero2.volatileStrings.Add(id);

                }
            }
            GameController.instance.characters[1].recalculateDamageModifier();
        }
        if (_hero3) {
            if (hero3.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    hero3.modifiers[id] += value;
                } else {
                    hero3.modifiers[id] = value;

                }

            } else {
                hero3.modifiers.Add(id, value);

            }
            hero3.recalculateDamage();
            if (isVolatile) {
                if (!hero3.volatileStrings.Contains(id)) {
                    hero3.volatileStrings.Add(id);

                }
            }
            GameController.instance.characters[2].recalculateDamageModifier();
        }
    }

    /// <summary>
    /// Performs the same steps as the mercenary part of addGeneralModifier: the minus-100 shift,
    /// the rebuild before the refresh, and the mapping of merc1 to merc10 onto mercenaries indices
    /// 0 to 9.
    /// </summary>
    public void addMercModifier(string id, bool _merc1, bool _merc2, bool _merc3, bool _merc4, bool _merc5, bool _merc6, bool _merc7, bool _merc8, bool _merc9, bool _merc10, float value, bool isAdditive = false, bool isVolatile = true) {
        // A call with 125 stores 25 on each chosen mercenary.
        value -= 100;
        if (_merc1) {
            if (merc1.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc1.modifiers[id] += value;
                } else {
                    merc1.modifiers[id] = value;

                }

            } else {
                merc1.modifiers.Add(id, value);

            }
            merc1.recalculateDamage();
            if (isVolatile) {
                if (!merc1.volatileStrings.Contains(id)) {
                    merc1.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[0].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc2) {
            if (merc2.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc2.modifiers[id] += value;
                } else {
                    merc2.modifiers[id] = value;

                }

            } else {
                merc2.modifiers.Add(id, value);

            }
            merc2.recalculateDamage();
            if (isVolatile) {
                if (!merc2.volatileStrings.Contains(id)) {
                    merc2.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[1].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc3) {
            if (merc3.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc3.modifiers[id] += value;
                } else {
                    merc3.modifiers[id] = value;

                }

            } else {
                merc3.modifiers.Add(id, value);

            }
            merc3.recalculateDamage();
            if (isVolatile) {
                if (!merc3.volatileStrings.Contains(id)) {
                    merc3.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[2].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc4) {
            if (merc4.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc4.modifiers[id] += value;
                } else {
                    merc4.modifiers[id] = value;

                }

            } else {
                merc4.modifiers.Add(id, value);

            }
            merc4.recalculateDamage();
            if (isVolatile) {
                if (!merc4.volatileStrings.Contains(id)) {
                    merc4.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[3].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc5) {
            if (merc5.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc5.modifiers[id] += value;
                } else {
                    merc5.modifiers[id] = value;

                }

            } else {
                merc5.modifiers.Add(id, value);

            }
            merc5.recalculateDamage();
            if (isVolatile) {
                if (!merc5.volatileStrings.Contains(id)) {
                    merc5.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[4].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc6) {
            if (merc6.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc6.modifiers[id] += value;
                } else {
                    merc6.modifiers[id] = value;

                }

            } else {
                merc6.modifiers.Add(id, value);

            }
            merc6.recalculateDamage();
            if (isVolatile) {
                if (!merc6.volatileStrings.Contains(id)) {
                    merc6.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[5].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc7) {
            if (merc7.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc7.modifiers[id] += value;
                } else {
                    merc7.modifiers[id] = value;

                }

            } else {
                merc7.modifiers.Add(id, value);

            }
            merc7.recalculateDamage();
            if (isVolatile) {
                if (!merc7.volatileStrings.Contains(id)) {
                    merc7.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[6].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc8) {
            if (merc8.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc8.modifiers[id] += value;
                } else {
                    merc8.modifiers[id] = value;

                }

            } else {
                merc8.modifiers.Add(id, value);

            }
            merc8.recalculateDamage();
            if (isVolatile) {
                if (!merc8.volatileStrings.Contains(id)) {
                    merc8.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[7].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc9) {
            if (merc9.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc9.modifiers[id] += value;
                } else {
                    merc9.modifiers[id] = value;

                }

            } else {
                merc9.modifiers.Add(id, value);

            }
            merc9.recalculateDamage();
            if (isVolatile) {
                if (!merc9.volatileStrings.Contains(id)) {
                    merc9.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[8].GetComponent<Mercenary>().recalculateDamageModifier();
        }
        if (_merc10) {
            if (merc10.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    merc10.modifiers[id] += value;
                } else {
                    merc10.modifiers[id] = value;

                }

            } else {
                merc10.modifiers.Add(id, value);

            }
            merc10.recalculateDamage();
            if (isVolatile) {
                if (!merc10.volatileStrings.Contains(id)) {
                    merc10.volatileStrings.Add(id);

                }
            }
            GameController.instance.mercenaryControl.mercenaries[9].GetComponent<Mercenary>().recalculateDamageModifier();
        }

    }

    /// <summary>
    /// Unlike the other add methods, value is stored as given with no 100 subtracted, so a call
    /// with 100 here adds 100 to the slot's sum. isVolatile also defaults to false, so these
    /// entries survive prestige unless the caller asks otherwise.
    /// </summary>
    public void addAbilityModifier(string id, bool _abi1, bool _abi2, bool _abi3, bool _abi4, bool _abi5, bool _abi6, float value, bool isAdditive = false, bool isVolatile = false) {

        // Each chosen slot is updated on its own, in order abi1 to abi6, with the same store, mark
        // and rebuild steps as the ability part of addGeneralModifier.
        if (_abi1) {
            if (abi1.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    // Additive example: an entry at 20 plus a call with 15 gives 35.
                    abi1.modifiers[id] += value;
                } else {
                    abi1.modifiers[id] = value;

                }

            } else {
                abi1.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi1.volatileStrings.Contains(id)) {
                    abi1.volatileStrings.Add(id);

                }
            }
            abi1.recalculateDamage();
        }
        if (_abi2) {
            if (abi2.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi2.modifiers[id] += value;
                } else {
                    abi2.modifiers[id] = value;

                }

            } else {
                abi2.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi2.volatileStrings.Contains(id)) {
                    abi2.volatileStrings.Add(id);

                }
            }
            abi2.recalculateDamage();
        }
        if (_abi3) {
            if (abi3.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi3.modifiers[id] += value;
                } else {
                    abi3.modifiers[id] = value;

                }

            } else {
                abi3.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi3.volatileStrings.Contains(id)) {
                    abi3.volatileStrings.Add(id);

                }
            }
            abi3.recalculateDamage();
        }
        if (_abi4) {
            if (abi4.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi4.modifiers[id] += value;
                } else {
                    abi4.modifiers[id] = value;

                }

            } else {
                abi4.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi4.volatileStrings.Contains(id)) {
                    abi4.volatileStrings.Add(id);

                }
            }
            abi4.recalculateDamage();
        }
        if (_abi5) {
            if (abi5.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi5.modifiers[id] += value;
                } else {
                    abi5.modifiers[id] = value;

                }

            } else {
                abi5.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi5.volatileStrings.Contains(id)) {
                    abi5.volatileStrings.Add(id);

                }
            }
            abi5.recalculateDamage();
        }
        if (_abi6) {
            if (abi6.modifiers.ContainsKey(id)) {
                if (isAdditive) {
                    abi6.modifiers[id] += value;
                } else {
                    abi6.modifiers[id] = value;

                }

            } else {
                abi6.modifiers.Add(id, value);

            }
            if (isVolatile) {
                if (!abi6.volatileStrings.Contains(id)) {
                    abi6.volatileStrings.Add(id);

                }
            }
            abi6.recalculateDamage();
        }

    }

}

/// <summary>
/// Holds one unit's keyed entries and their running sum. value is a cache that stays correct only
/// if recalculateDamage runs after every change to modifiers, which the DamageCalculator add
/// methods and prestige both do.
/// </summary>
public class DamageModifier {
    /// <summary>
    /// Sum of all entries in modifiers as of the last recalculateDamage; 0 when there are none.
    /// </summary>
    public float value;
    /// <summary>
    /// Entries keyed by a caller-chosen id. One id holds one number, so reusing an id replaces or
    /// accumulates that number rather than stacking a second entry.
    /// </summary>
    public Dictionary<string, float> modifiers;
    /// <summary>
    /// Ids whose entries prestige removes. The list may name ids that are no longer in modifiers.
    /// </summary>
    public List<string> volatileStrings;

    /// <summary>
    /// Starts with no entries and a sum of 0, matching what recalculateDamage yields for an empty
    /// dictionary.
    /// </summary>
    public DamageModifier() {
        modifiers = new Dictionary<string, float>();
        volatileStrings = new List<string>();
        value = 0;
    }

    /// <summary>
    /// This removes every entry whose id was registered as volatile, then forgets those ids.
    /// Entries added as non-volatile stay across prestiges. The sum is rebuilt from what stays.
    /// </summary>
    public void prestige() {
        // Removing from modifiers inside this loop is allowed because the loop walks
        // volatileStrings, which it never changes.
        foreach(string s in volatileStrings) {
            // The check skips ids whose entry is already gone.
            if(modifiers.ContainsKey(s)) {
                modifiers.Remove(s);
            }
        }
        // After this clear, an id must be marked volatile again by a later add call before the
        // next prestige removes it.
        volatileStrings.Clear();
        // Rebuilds the sum from the entries that remain; for example, {a: 50 volatile, b: -20}
        // ends as {b: -20} with value -20.
        recalculateDamage();
    }

    public void debug() {
        foreach (KeyValuePair<string, float> entry in modifiers) {

        }
    }

    /// <summary>
    /// Rebuilds value from scratch rather than adjusting it, so overwrites, additive updates and
    /// removals all come out right as long as this runs after them.
    /// </summary>
    public void recalculateDamage() {
        // Resetting first keeps repeated calls from counting entries twice.
        value = 0;
        // Example: entries 50, -20 and 10 give 40, and no entries give 0. The total is an
        // unclamped float, so it can go negative.
        foreach (KeyValuePair<string, float> entry in modifiers) {
            value += entry.Value;
        }
    }

}
