// Stand-in for the SimpleFileBrowser asset: src/ only imports the namespace and calls none of its members.
namespace SimpleFileBrowser
{
	public class FileBrowser
	{
	}
}
