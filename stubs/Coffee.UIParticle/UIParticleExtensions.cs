// Stand-in for the namespace Coffee.UIParticleExtensions of the UIParticle package (not on this machine;
// README, "Stand-ins"). The game only names the namespace in a using directive; nothing of it is called.
namespace Coffee.UIParticleExtensions { }
