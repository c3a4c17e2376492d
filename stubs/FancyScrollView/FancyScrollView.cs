// Stand-in for FancyScrollView (an outside Unity UI package, not rebuilt): the Valentine 2019 states factory imports its namespace and calls nothing from it.
namespace FancyScrollView
{
}
