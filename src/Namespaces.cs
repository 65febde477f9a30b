// Namespaces that files of the game name in using lines but that hold none of the types they use.
namespace Proto { }
namespace TimeUtils { }
namespace Net { }
namespace Framework { }
namespace msg { }
namespace Client { }
namespace Game { }
namespace GameNet { }
