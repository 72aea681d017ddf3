/*
 * Declares a protobuf ladder scope whose wire values are fixed: Global 0, Channel 1.
 */
using ProtoBuf;

namespace DotaProto
{
	[ProtoContract(Name = "LadderType")]
	public enum LadderType
	{
		[ProtoEnum(Name = "Global", Value = 0)]
		Global,
		[ProtoEnum(Name = "Channel", Value = 1)]
		Channel
	}
}
