// Stand-in for the DG.Tweening package: GameControl imports the namespace and calls nothing of it.
// A namespace is only carried into the library by a type in it, so it holds one empty one.
namespace DG.Tweening
{
    static class Namespace { }
}
