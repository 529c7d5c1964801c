/*
 * Payload pairing a userCurrency string with a list of OneZaltaDorBiData entries.
 */
using System.Collections.Generic;

public struct OnZaltaDorBiListData
{
    public string userCurrency;
    public List<OneZaltaDorBiData> currencyList;
}
