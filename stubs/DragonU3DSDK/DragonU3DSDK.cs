// Stand-in for the DragonU3DSDK (an outside SDK, not rebuilt): four effects import its namespace and call nothing from it.
namespace DragonU3DSDK
{
}
