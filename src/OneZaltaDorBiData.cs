/// <summary>
/// Amounts are strings and must be parsed before any arithmetic.
/// </summary>
public struct OneZaltaDorBiData
{
public int id;               //id   
public string money;         //money
public string handsel_money; //money
public int weigh;            //weigh
}
