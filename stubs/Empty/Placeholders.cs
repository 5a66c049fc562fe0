// Stand-in for SDKs the scripts only name in usings (ChartboostSDK, LapinerTools.RSG, PsychoticLab):
// C# needs a type in a namespace for the using to compile, so each holds one empty placeholder.
namespace ChartboostSDK
{
	internal class Placeholder
	{
	}
}

namespace LapinerTools.RSG
{
	internal class Placeholder
	{
	}
}

namespace PsychoticLab
{
	internal class Placeholder
	{
	}
}
