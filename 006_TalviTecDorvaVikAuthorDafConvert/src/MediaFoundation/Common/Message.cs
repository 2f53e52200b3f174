namespace TalviTec.DorvaVik.Author.DafConvert.MediaFoundation.Common {
	/// <summary>
	/// Classe de génération de messages d'erreurs Media Foundation.
	/// </summary>
	public sealed class Message {
		/// <summary>
		/// Instance unique de la classe (Singleton).
		/// </summary>
		private static Message _instance = null;

		/// <summary>
		/// Valeur constante de l'erreur matérielle.
		/// </summary>
		private const long EC_DEVICE_LOST = 1;
		/// <summary>
		/// Valeur constante de l'erreur d'arguments invalides.
		/// </summary>
		private const long EC_INVALID_ARG = 2147942487;
		/// <summary>
		/// Valeur constante de l'erreur de plus de mémoire.
		/// </summary>
		private const long EC_OUT_OF_MEMORY = 2147942414;
		/// <summary>
		/// Valeur constante de l'erreur de échec.
		/// </summary>
		private const long EC_FAIL = 2147500037;
		/// <summary>
		/// Valeur constante de l'erreur inconnue.
		/// </summary>
		private const long EC_UNEXPECTED = 2147549183;
		/// <summary>
		/// Valeur constante de l'erreur de timeout.
		/// </summary>
		private const long EC_TIME_OUT = 536870912;
		/// <summary>
		/// Valeur constante de l'erreur de fichier non trouvé.
		/// </summary>
		private const long EC_FILE_NOT_EXIST = 536870913;
		/// <summary>
		/// Valeur constante de l'erreur d'accès au fichier.
		/// </summary>
		private const long EC_FILE_ACCESS_DENIED = 536870914;
		/// <summary>
		/// Valeur constante de l'erreur de format non supporté.
		/// </summary>
		private const long EC_MEDIA_FORMAT_NOT_SUPPORTED = 536870916;
		/// <summary>
		/// Valeur constante de l'erreur de format audio incorrect.
		/// </summary>
		private const long EC_AUDIO_CODEC = 536870917;
		/// <summary>
		/// Valeur constante de l'erreur de nombre de canal incorrect.
		/// </summary>
		private const long EC_AUDIO_CHANNEL = 536870918;
		/// <summary>
		/// Valeur constante de l'erreur de taux d'échantillonage incorrect.
		/// </summary>
		private const long EC_AUDIO_SAMPLE_RATE = 536870919;
		/// <summary>
		/// Valeur constante de l'erreur de taille d'échantillon incorrect.
		/// </summary>
		private const long EC_AUDIO_BIT_PER_SAMPLE = 536870920;
		/// <summary>
		/// Valeur constante de l'erreur de taux de compression audio incorrect.
		/// </summary>
		private const long EC_AUDIO_BITRATE = 536870921;
		/// <summary>
		/// Valeur constante de l'erreur de format vidéo incorrect.
		/// </summary>
		private const long EC_VIDEO_CODEC = 536870922;
		/// <summary>
		/// Valeur constante de l'erreur de taux de compression vidéo incorrect.
		/// </summary>
		private const long EC_VIDEO_BITRATE = 536870923;
		/// <summary>
		/// Valeur constante de l'erreur de résolution incorrect.
		/// </summary>
		private const long EC_VIDEO_RESOLUTION = 536870924;
		/// <summary>
		/// Valeur constante de l'erreur de taux d'image par seconde incorrect.
		/// </summary>
		private const long EC_VIDEO_FRAME_RATE = 536870926;
		/// <summary>
		/// Valeur constante de l'erreur de ratio d'affichage incorrect.
		/// </summary>
		private const long EC_VIDEO_ASPECT_RATIO = 536870927;

		/// <summary>
		/// Valeur constante de l'erreur de dispositif matériel non trouvé.
		/// </summary>
		private const long EC_DEVICE = 536870928;

		/// <summary>
		/// Récupère l'instance unique de cette classe.
		/// </summary>
		public static Message Instance {
			get {
				// The instance is created on first access and then reused, so every caller shares
				// the same Message object.
				return Message._instance ?? (Message._instance = new Message());
			}
		}

		/// <summary>
		/// Construit et retourne la chaîne d'erreur Media Foundation correspondant à la valeir int de l'erreur.
		/// </summary>
		/// <param name="errorCode">Code d'erreur Media Foundation</param>
		public string CreateMessage(long errorCode) {
			string message = null;
			// Codes are compared as long values, so those above 2147483647 only match when the
			// caller widens the code as an unsigned 32-bit value. The same bits passed as a
			// negative int, for example -2147024809 instead of 2147942487, match no branch and get
			// the generic unexpected message.
			if (errorCode == Message.EC_DEVICE_LOST) {
				// Code 1 is only the device-lost case. Device-not-found is the separate code
				// 536870928, handled at the end of the chain.
				message = DafConvertRsc.MS_DEVICE_LOST;
			} 
			else if (errorCode == Message.EC_INVALID_ARG) {
				message = DafConvertRsc.MS_INVALID_ARG;
			} 
			else if (errorCode == Message.EC_OUT_OF_MEMORY) {
				message = DafConvertRsc.MS_OUT_OF_MEMORY;
			} 
			else if (errorCode == Message.EC_FAIL) {
				message = DafConvertRsc.MS_FAIL;
			} 
			else if (errorCode == Message.EC_UNEXPECTED) {
				// An explicit unexpected-error code and any unknown code both produce this same
				// resource text.
				message = DafConvertRsc.MS_UNEXPECTED;
			} 
			else if (errorCode == Message.EC_TIME_OUT) {
				message = DafConvertRsc.MS_TIME_OUT;
			} 
			else if (errorCode == Message.EC_FILE_NOT_EXIST) {
				message = DafConvertRsc.MS_FILE_NOT_EXIST;
			} 
			else if (errorCode == Message.EC_FILE_ACCESS_DENIED) {
				message = DafConvertRsc.MS_FILE_ACCESS_DENIED;
			} 
			else if (errorCode == Message.EC_MEDIA_FORMAT_NOT_SUPPORTED) {
				message = DafConvertRsc.MS_MEDIA_FORMAT_NOT_SUPPORTED;
			} 
			else if (errorCode == Message.EC_AUDIO_CODEC) {
				message = DafConvertRsc.MS_AUDIO_CODEC;
			} 
			else if (errorCode == Message.EC_AUDIO_CHANNEL) {
				message = DafConvertRsc.MS_AUDIO_CHANNEL;
			} 
			else if (errorCode == Message.EC_AUDIO_SAMPLE_RATE) {
				message = DafConvertRsc.MS_AUDIO_SAMPLE_RATE;
			} 
			else if (errorCode == Message.EC_AUDIO_BIT_PER_SAMPLE) {
				message = DafConvertRsc.MS_AUDIO_BIT_PER_SAMPLE;
			} 
			else if (errorCode == Message.EC_AUDIO_BITRATE) {
				message = DafConvertRsc.MS_AUDIO_BITRATE;
			} 
			else if (errorCode == Message.EC_VIDEO_CODEC) {
				message = DafConvertRsc.MS_VIDEO_CODEC;
			} 
			else if (errorCode == Message.EC_VIDEO_BITRATE) {
				message = DafConvertRsc.MS_VIDEO_BITRATE;
			} 
			else if (errorCode == Message.EC_VIDEO_RESOLUTION) {
				message = DafConvertRsc.MS_VIDEO_RESOLUTION;
			} 
			else if (errorCode == Message.EC_VIDEO_FRAME_RATE) {
				// Frame rate is 536870926. Code 536870925 has no branch of its own and falls to
				// the generic message.
				message = DafConvertRsc.MS_VIDEO_FRAME_RATE;
			} 
			else if (errorCode == Message.EC_VIDEO_ASPECT_RATIO) {
				message = DafConvertRsc.MS_VIDEO_ASPECT_RATIO;
			} 
			else if (errorCode == Message.EC_DEVICE) {
				message = DafConvertRsc.MS_DEVICE;
			} 
			else {
				// Every code without a branch lands here, so each call returns one of the resource
				// strings and never the initial null.
				message = DafConvertRsc.MS_UNEXPECTED;
			}

			return message;
		}
	}
}
