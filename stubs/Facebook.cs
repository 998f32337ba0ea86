// Stand-in for the Facebook SDK: the scripts import Facebook.Unity and use nothing from it.
namespace Facebook.Unity { class Placeholder {} }
