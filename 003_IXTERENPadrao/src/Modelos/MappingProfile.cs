/*
 * Registers AutoMapper maps between the base exception type and the API error output, in both
 * directions.
 */
using AutoMapper;
using IXTEREN.Padrao.Exceptions;

namespace IXTEREN.Padrao.Modelos;

    public class MappingProfile : Profile
    {
        public MappingProfile()
        {
            CreateMap<BaseIxterenException, OutputErrorApi>();
            // The reverse map turns an API error output back into an exception.
            CreateMap<OutputErrorApi, BaseIxterenException>();
        }
    }
