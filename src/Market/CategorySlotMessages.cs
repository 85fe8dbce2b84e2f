/*
 * Protobuf contracts for store category slots: a dictionary of slots by int id, a slot with
 * categories, name, image and category/subcategory pairs, and the pair type.
 */
using System;
using ProtoBuf;
using Belsavel.Core.Protobuf;

namespace Belsavel.Market
{
    [Serializable]
    [ProtoContractTemplate(true)]
    public class CategorySlotDictionaryMessage : ProtobufDictionary<int,object> {}

    [Serializable]
    [ProtoContract]
    public class CategorySlotMessage : ProtobufMessage, ICategorySlotMessage
    {
        [ProtoMember(1)]
        public int[] category;

        [ProtoMember(2)]
        public string name;

        [ProtoMember(3)]
        public string image;

        [ProtoMember(4)]
        public CategorySubcategoryPairMessage[] categorySubcategoryPairs;
    }

    [Serializable]
    [ProtoContract]
    public class CategorySubcategoryPairMessage : ProtobufMessage
    {
        [ProtoMember(1)]
        public int category;

        [ProtoMember(2)]
        public int subcategory;
        
        public CategorySubcategoryPairMessage() { }

        public CategorySubcategoryPairMessage (int inCategory, int inSubcategory) 
        {
            this.category = inCategory;
            this.subcategory = inSubcategory;
        }
    }
}
