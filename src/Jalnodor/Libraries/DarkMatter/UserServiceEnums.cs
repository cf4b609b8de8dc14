namespace Jalnodor.Libraries.DarkMatter
{
}
