// `using UI;` (Coin.cs, ChapterMgr.cs) and `using Attributes;` (WGPanel.cs) name namespaces that hold nothing.
namespace UI { }
namespace Attributes { }
