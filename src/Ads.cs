// 广告相关的命名空间：MainGameViewHandler写了using Ads;，里面的类型没有用到
namespace Ads
{
}
