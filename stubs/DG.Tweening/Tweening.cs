// Stand-in for the DG.Tweening library's namespace: SKill02 imports it and calls nothing from it.
// It is compiled into the game's assembly, since a namespace with no types is not seen across assemblies.
namespace DG.Tweening { }
