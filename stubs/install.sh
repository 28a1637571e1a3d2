#!/usr/bin/env bash
# Stand-in for the suite's Windows installer: writes the registry values and the edition file that
# an installed copy has, and two label printers (LABEL1, LABEL2) for the label engine stand-in.
# Run with stubs/env.sh sourced. The edition is PLATINUM DEMO unless an argument names another
# (for example "BRIVERIX START").
set -eu
out="$APP_ROOT/out/"
value() { # key folder (lower case), value name, value
    mkdir -p "$MONO_REGISTRY_PATH/$1"
    printf '<values><value name="%s" type="string">%s</value></values>\n' "$2" "$3" > "$MONO_REGISTRY_PATH/$1/values.xml"
}
value "Users/.default/software/briverix/easylabel" Language english
value "LocalMachine/software/microsoft/windows/currentversion/app paths/easy.exe" Path "$out"
value "LocalMachine/software/wow6432node/microsoft/windows/currentversion/app paths/easy.exe" Path "$out"
mkdir -p "$LABEL_SPOOL/LABEL1" "$LABEL_SPOOL/LABEL2"   # the label printers
printf '<configuration><appSettings><add key="ProgramType" value="%s"/></appSettings></configuration>\n' \
    "${1:-PLATINUM DEMO}" > /usr/share/BriverixEasylabel.dll.config
