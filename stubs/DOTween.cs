// Stands in for the DOTween library: the scripts name its namespace and use nothing from it.
namespace DG.Tweening { }
