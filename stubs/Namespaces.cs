// Stands in for outside namespaces that files name in a using directive and take nothing from.
namespace HTTPRequestData { }
namespace PSV_Prototype { }
namespace StateGame { }
namespace HotTotemCrypto { }
namespace com.ootii.Messages { }
namespace GamePlay { }
namespace GameDataEditor { }
namespace EnhancedUI { }
namespace DG.Tweening.Plugins { }
