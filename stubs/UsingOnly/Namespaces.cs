// Stand-in for outside namespaces that src/ only names in a using line and uses nothing from.
namespace SimpleJSON { }
namespace HighlightingSystem { }
namespace Fingers.CSharp { }
namespace DALLAREL.TwoPlayerUi { }
namespace ProjectSnake { }
namespace LorbeNor.Utils { }
namespace Invert.Data { }
namespace HightlightUtility { }
namespace Libraries.LSharp { }
namespace UniStore { }
