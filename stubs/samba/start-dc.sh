#!/usr/bin/env bash
# Stand-in test domain: a real Samba Active Directory domain controller (Debian's `samba`) on
# this machine, on 127.0.0.1, realm ADC.TEST (NetBIOS domain ADC, DC host dc1.adc.test).
# Provisions it once (state outside git, in $ADC_TEST_STATE, default /var/lib/adc-test),
# starts it, maps its DNS names to 127.0.0.1 in /etc/hosts, waits for LDAP and seeds a small
# demo directory (OUs, users, computers, a group, local profile/home folders) idempotently:
# every run puts the seed back as it was (re-creates deleted objects, moves moved ones back,
# resets enabled/disabled, logons, expiry). Run as root. Needs: samba ldap-utils.
# Prints the logon environment as export lines on stdout (all else goes to stderr):
#   eval "$(bash stubs/samba/start-dc.sh)"      or later:  . /var/lib/adc-test/env.sh
set -euo pipefail
exec 3>&1 1>&2

PASS='AdcTest-Pass1'                 # Administrator's password (test domain only)
USERPASS='Seed-User-Pass1'           # password of every seeded user
STATE=${ADC_TEST_STATE:-/var/lib/adc-test}
FOLDERS=${ADC_TEST_FOLDERS:-/srv/adc-test}
DC=$STATE/dc; CONF=$DC/etc/smb.conf
BASE='DC=adc,DC=test'
export LDAPTLS_REQCERT=never
LDAP=(-x -H ldap://127.0.0.1 -D Administrator@adc.test -w "$PASS")
LDAPS=(-x -H ldaps://127.0.0.1 -D Administrator@adc.test -w "$PASS")

for c in samba samba-tool ldapsearch ldapmodify flock iconv; do
  command -v "$c" >/dev/null || { echo "start-dc.sh: $c missing (apt-get install samba ldap-utils)"; exit 1; }
done

mkdir -p "$STATE"; exec 9>"$STATE/lock"; flock 9   # one run at a time (tests may start it together)

# 1. Provision once (a marker tells a finished provision from an interrupted one).
if [ ! -f "$STATE/provisioned" ]; then
  echo "start-dc.sh: provisioning ADC.TEST in $DC"
  for try in 1 2 3; do   # provision failed twice here at its sysvol ACL step (perhaps a concurrent run): retry
    rm -rf "$DC"; mkdir -p "$DC"
    samba-tool domain provision --targetdir="$DC" --realm=ADC.TEST --domain=ADC --server-role=dc \
      --dns-backend=SAMBA_INTERNAL --host-name=dc1 --adminpass="$PASS" \
      --option="interfaces = lo" --option="bind interfaces only = yes" >"$STATE/provision.log" 2>&1 && break
    tail -5 "$STATE/provision.log"; [ "$try" = 3 ] && exit 1; echo "start-dc.sh: provision failed, again"
  done
  mkdir -p "$DC/run"
  # LDAP and Kerberos only: no file service, NetBIOS or DNS (names come from /etc/hosts),
  # so the machine's own smbd/nmbd or resolver cannot clash with it.
  sed -i -e '/^\s*log file = /d' -e "/^\[global\]/a\\
\tldap server require strong auth = no\\
\tserver services = -s3fs -nbt -wrepl -dns -dnsupdate\\
\tpid directory = $DC/run\\
\tncalrpc dir = $DC/run/ncalrpc\\
\twinbindd socket directory = $DC/run/winbindd\\
\tlog file = $DC/samba.log" "$CONF"
  touch "$STATE/provisioned"
fi

# 2. Start (unless running), names in /etc/hosts, wait for LDAP.
if ! { [ -f "$DC/run/samba.pid" ] && kill -0 "$(tr -dc 0-9 <"$DC/run/samba.pid")" 2>/dev/null; }; then
  echo "start-dc.sh: starting samba"
  samba -s "$CONF" </dev/null >>"$DC/samba.log" 2>&1 3>&- 9>&-   # off the caller's pipes and the lock
fi
grep -q 'dc1\.adc\.test' /etc/hosts || echo '127.0.0.1 dc1.adc.test dc1 adc.test' >>/etc/hosts
for i in $(seq 120); do
  ldapsearch "${LDAP[@]}" -b "$BASE" -s base dn >/dev/null 2>&1 && break
  [ "$i" = 120 ] && { echo "start-dc.sh: LDAP did not answer; see $DC/samba.log"; exit 1; }
  sleep 0.5
done

# 3. Seed. Windows FILETIME: 100 ns ticks since 1601-01-01.
ft() { echo $(( ($(date +%s) + 11644473600 + $1 * 86400) * 10000000 )); }
NOW=$(ft 0); RECENT=$(ft -5); OLD=$(ft -400); EXPIRED=$(ft -10); NEVER=9223372036854775807
PWD64=$(printf '"%s"' "$USERPASS" | iconv -f UTF-8 -t UTF-16LE | base64 -w0)

# sam|given|sn|kind|ou     (kind: active inactive never disabled expired)
USERS='adam.active|Adam|Active|active|OU=Staff
ivy.inactive|Ivy|Inactive|inactive|OU=Staff
nina.never|Nina|Never|never|OU=Staff
dora.disabled|Dora|Disabled|disabled|OU=Staff
eve.expired|Eve|Expired|expired|OU=Staff
sam.sales|Sam|Sales|active|OU=Sales
ian.idle|Ian|Idle|inactive|OU=Sales
ned.new|Ned|New|never|OU=Team,OU=Sales
dan.down|Dan|Down|disabled|OU=Team,OU=Sales
ed.ended|Ed|Ended|expired|OU=Sales'
# name|kind|operatingSystem
COMPUTERS='WS-ACTIVE|active|Windows 10 Pro
WS-INACTIVE|inactive|Windows 10 Pro
WS-DISABLED|disabled|Windows 10 Pro
SRV-APP01|active|Windows Server 2019 Standard'
GROUPMEMBERS='adam.active ivy.inactive nina.never dora.disabled eve.expired sam.sales'
OUS='OU=Staff OU=Sales OU=Team,OU=Sales OU=Archive OU=Workstations'

# Where the seeded accounts are now (they may have been moved or deleted by a try).
declare -A AT=()
filter="(|(sAMAccountName=StaffGroup)$(while IFS='|' read -r s _; do printf '(sAMAccountName=%s)' "$s"; done <<<"$USERS")$(while IFS='|' read -r n _; do printf '(sAMAccountName=%s$)' "$n"; done <<<"$COMPUTERS"))"
while read -r k v; do
  case $k in dn:) dn=$v ;; sAMAccountName:) AT[${v,,}]=$dn ;; esac
done < <(ldapsearch "${LDAP[@]}" -LLL -o ldif-wrap=no -b "$BASE" "$filter" sAMAccountName)
OUNOW=$(ldapsearch "${LDAP[@]}" -LLL -o ldif-wrap=no -b "$BASE" '(objectClass=organizationalUnit)' dn | sed -n 's/^dn: //p')

LDIF=$STATE/seed.ldif; : >"$LDIF"
for ou in $OUS; do
  grep -qix "$ou,$BASE" <<<"$OUNOW" || printf 'dn: %s,%s\nchangetype: add\nobjectClass: organizationalUnit\n\n' "$ou" "$BASE" >>"$LDIF"
done
# place SAM CN OU then ADD-LINES...: add it if missing, move it back if elsewhere.
place() {
  local sam=${1,,} cn=$2 ou=$3; shift 3; local want="CN=$cn,$ou,$BASE" now=${AT[$sam]:-}
  if [ -z "$now" ]; then
    printf 'dn: %s\nchangetype: add\n' "$want" >>"$LDIF"; printf '%s\n' "$@" >>"$LDIF"; echo >>"$LDIF"
  elif [ "${now,,}" != "${want,,}" ]; then
    printf 'dn: %s\nchangetype: modrdn\nnewrdn: CN=%s\ndeleteoldrdn: 1\nnewsuperior: %s,%s\n\n' "$now" "$cn" "$ou" "$BASE" >>"$LDIF"
  fi
}
logon() { case $1 in active) echo "$NOW" ;; inactive) echo "$OLD" ;; never) ;; *) echo "$RECENT" ;; esac; }
modify() { # DN attr=value ... ; attr= alone clears the attribute
  printf 'dn: %s\nchangetype: modify\n' "$1" >>"$LDIF"; shift
  for av in "$@"; do printf 'replace: %s\n' "${av%%=*}"; [ -n "${av#*=}" ] && printf '%s: %s\n' "${av%%=*}" "${av#*=}"; echo -; done >>"$LDIF"
  echo >>"$LDIF"
}

while IFS='|' read -r sam given sn kind ou; do
  cn="$given $sn"
  place "$sam" "$cn" "$ou" 'objectClass: user' "sAMAccountName: $sam" "userPrincipalName: $sam@adc.test" \
    "givenName: $given" "sn: $sn" "displayName: $cn" "unicodePwd:: $PWD64" 'userAccountControl: 512'
  p=$FOLDERS/profiles/$sam h=$FOLDERS/home/$sam tp=$FOLDERS/tsprofiles/$sam th=$FOLDERS/tshome/$sam
  dirs=("$p" "$h" "$tp" "$th"); [ "$sam" = dora.disabled ] && dirs+=("$p.v2")
  for d in "${dirs[@]}"; do mkdir -p "$d"; [ -e "$d/seed.txt" ] || echo "seeded for $sam" >"$d/seed.txt"; done
  uac=512; [ "$kind" = disabled ] && uac=514
  exp=$NEVER; [ "$kind" = expired ] && exp=$EXPIRED
  modify "CN=$cn,$ou,$BASE" "userAccountControl=$uac" "accountExpires=$exp" "lastLogonTimestamp=$(logon "$kind")" \
    "profilePath=$p" "homeDirectory=$h" "msTSProfilePath=$tp" "msTSHomeDirectory=$th"
done <<<"$USERS"

while IFS='|' read -r name kind os; do
  place "$name\$" "$name" OU=Workstations 'objectClass: computer' "sAMAccountName: $name\$" \
    "dNSHostName: ${name,,}.adc.test" 'userAccountControl: 4096'
  uac=4096; [ "$kind" = disabled ] && uac=4098
  modify "CN=$name,OU=Workstations,$BASE" "userAccountControl=$uac" "operatingSystem=$os" \
    "lastLogonTimestamp=$(logon "$kind")" "lastLogon=$(logon "$kind")"
done <<<"$COMPUTERS"

place StaffGroup StaffGroup OU=Staff 'objectClass: group' 'sAMAccountName: StaffGroup' 'description: seeded demo group'
printf 'dn: CN=StaffGroup,OU=Staff,%s\nchangetype: modify\nreplace: member\n' "$BASE" >>"$LDIF"
for m in $GROUPMEMBERS; do awk -F'|' -v s="$m" -v b="$BASE" '$1==s {print "member: CN=" $2 " " $3 "," $5 "," b}' <<<"$USERS"; done >>"$LDIF"
echo - >>"$LDIF"

ldapmodify "${LDAPS[@]}" -f "$LDIF" >"$STATE/seed.log" 2>&1 || { tail -20 "$STATE/seed.log"; exit 1; }
echo "start-dc.sh: ADC.TEST is up on 127.0.0.1 and seeded"

# 4. The logon environment as Windows sets it, plus the directory stand-in's password variable.
cat >"$STATE/env.sh" <<EOF
export USERDNSDOMAIN=ADC.TEST
export USERDOMAIN=ADC
export USERNAME=Administrator
export DIRECTORY_STUB_PASSWORD='$PASS'
EOF
cat "$STATE/env.sh" >&3
