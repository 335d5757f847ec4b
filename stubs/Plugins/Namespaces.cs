// Replacements for plug-ins whose namespaces the game imports and of which it calls nothing.
namespace Firebase { }
namespace Firebase.Messaging { }
namespace SimpleJSON { }
