using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Forms;

[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
internal sealed class ImageResources
{
    private static ResourceManager resourceManager;

    private static CultureInfo resourceCulture;

    internal ImageResources() { }

    internal static ResourceManager GetResourceManager()
    {
        bool flag = ImageResources.resourceManager == null;
        if (flag)
        {
            ImageResources.resourceManager = new ResourceManager(StringTable.aso(40037415), typeof(ImageResources).Assembly);
        }
        return ImageResources.resourceManager;
    }

    internal static CultureInfo GetResourceCulture()
    {
        return ImageResources.resourceCulture;
    }

    internal static void SetResourceCulture(CultureInfo value)
    {
        ImageResources.resourceCulture = value;
    }

    internal static Bitmap GetImage001()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037497), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage002()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037516), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage003()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037533), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage004()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037527), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage005()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037546), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage006()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037557), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage007()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037578), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage008()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037591), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage009()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037629), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage010()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037640), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage011()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037634), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage012()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037648), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage013()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037665), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage014()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037680), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage015()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037727), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage016()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037743), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage017()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037756), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage018()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037772), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage019()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037761), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage020()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037781), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage021()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037801), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage022()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037822), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage023()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037829), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage024()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037855), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage025()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037868), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage026()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037884), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage027()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037874), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage028()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037918), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage029()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037921), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage030()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037946), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage031()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037966), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage032()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40040072), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage033()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037978), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage034()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40037995), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage035()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038015), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage036()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038000), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage037()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038023), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage038()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038040), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage039()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038063), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage040()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038076), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage041()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038088), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage042()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038102), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage043()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038116), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage044()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40040066), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage045()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038138), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Icon GetIcon001()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038158), ImageResources.resourceCulture);
        return (Icon)@object;
    }

    internal static Bitmap GetImage046()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038147), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage047()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038167), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage048()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038186), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage049()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038206), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage050()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038195), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage051()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038208), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage052()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038255), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage053()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038240), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage054()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038262), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage055()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038283), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage056()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038303), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage057()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038288), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage058()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038307), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage059()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038327), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage060()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038342), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage061()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038383), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage062()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40038391), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage063()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013854), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage064()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40040087), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage065()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013840), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage066()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013859), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage067()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013901), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage068()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40040054), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage069()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013895), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage070()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013908), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage071()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013928), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage072()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40040222), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage073()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013946), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage074()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013957), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage075()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013971), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage076()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40013985), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage077()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014011), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage078()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014024), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage079()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014045), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage080()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014032), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage081()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014051), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage082()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014065), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage083()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014087), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage084()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014103), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage085()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014112), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage086()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014156), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static byte[] GetBinaryData()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014164), ImageResources.resourceCulture);
        return (byte[])@object;
    }

    internal static Bitmap GetImage087()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014182), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage088()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014203), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage089()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014209), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage090()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014228), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage091()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40040107), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage092()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014245), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage093()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014270), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage094()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014259), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage095()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014278), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage096()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014291), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage097()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014334), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage098()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014348), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage099()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014337), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage100()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014357), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage101()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014382), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage102()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014393), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage103()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014413), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage104()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014406), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage105()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014424), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage106()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014446), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage107()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014460), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage108()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014451), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage109()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014491), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage110()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014482), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage111()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014500), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage112()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40036302), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage113()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014523), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

    internal static Bitmap GetImage114()
    {
        object @object = ImageResources.GetResourceManager().GetObject(StringTable.aso(40014541), ImageResources.resourceCulture);
        return (Bitmap)@object;
    }

}
