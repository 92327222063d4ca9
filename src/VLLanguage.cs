public interface IVLLanguage
{
}

public class VLLanguage : IVLLanguage
{
	public static readonly IVLLanguage English = new VLLanguage();
}
