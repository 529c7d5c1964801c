/// <summary>
/// Declares no members of its own beyond those inherited from ShowHideObject.
/// </summary>
public class CloseAmbientLight : ShowHideObject
{

}
