// Stand-in for GFramework's RoundedImage: an Image with rounded corners; nothing is drawn, so it is an Image.
using UnityEngine.UI;

namespace GFramework
{
	public class RoundedImage : Image { }
}
